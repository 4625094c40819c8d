using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Playstation4 control.  This will control the common inputs that the PS4 will have
/// instructions here on https://ps4.scedevnet.net/technicalresources/guide/1.htm
/// also https://developer.playstation.com/docs/UnityPS4/v15.5/html/classSce_1_1Unity_1_1Interop_1_1Input.html#3cb0d7c34460056ddcd36d4e2e0de926
/// </summary>
public class PlaystationBaseControl : BaseGamepadControl, IControllerConnected, IPlayerControl {
	/// <summary>
	/// Dictionary of the controller keycodes for Playstation
	/// </summary>
	private Dictionary<PlaystationKeyCode,KeyCode> _KeyCodes = new Dictionary<PlaystationKeyCode, KeyCode>();

	/// <summary>
	/// Dictionary of the axis names for Playstation
	/// </summary>
	private Dictionary<PlaystationAxisCode,string> _AxisCodes = new Dictionary<PlaystationAxisCode, string>();
	
	protected int _ControllerIndex = -1;

	private Func<int, bool> _IsConnectedAction;

	private AssignedControlType controllerType;

	protected bool _InvertYAxis;

	/// <summary>
	/// index is zero-based, and the Unity names use index + 1, so 0 reads "joystick 1". Both
	/// dictionaries are built from it here, so changing _ControllerIndex later does not rebuild
	/// them.
	/// </summary>
	public PlaystationBaseControl (int index, Func<int, bool> isConnectedAction) {

		_ControllerIndex = index;
		InitializeControllerKeyCodes ();
		InitializeAxisNames ();


		// Every connection-checked input call invokes this, so it must not be null.
		_IsConnectedAction = isConnectedAction;


	}

	private DelayedButtonPress delayedBack = new DelayedButtonPress (0.6f);

	#region IPlayerControl Implementation

	public AssignedControlType ControllerType {
		get {
			return controllerType;
		}
		set {
			controllerType = value;
		}
	}

	/// <value>The player slot index.</value>
	public int PlayerSlotIndex { get; set; }

	#endregion

	/// <summary>
	/// The index of the controller for the PS4, should be 1-4 depending on the number of controllers connected
	/// </summary>
	/// <value>The index of the controller.</value>
	public int ControllerIndex {
		get {
			return _ControllerIndex;
		}
	}

	
	/// <summary>
	/// Initializes the controllerKeyCodes dictionary with the KeyCodes needed reference to test against
	/// </summary>
	private void InitializeControllerKeyCodes() {
		// The strings are Unity KeyCode suffixes. Only these seven buttons are mapped; any other
		// PlaystationKeyCode makes GetJoystickButton throw.
		Dictionary<PlaystationKeyCode, string> buttonInformation = new Dictionary<PlaystationKeyCode, string>{
			{PlaystationKeyCode.Cross, "Button0"},
			{PlaystationKeyCode.Circle, "Button1"},
			{PlaystationKeyCode.Square, "Button2"},
			{PlaystationKeyCode.Triangle, "Button3"},
			
			{PlaystationKeyCode.L1, "Button4"},
			{PlaystationKeyCode.R1, "Button5"},
			
			{PlaystationKeyCode.Start, "Button7"}
		};
		
		SetupKeyCodes(buttonInformation);
		
	}
	
	/// <summary>
	/// Dictionary.Add throws if a key is already present, so the same button cannot be set up twice
	/// on one instance.
	/// </summary>
	protected void SetupKeyCodes(Dictionary<PlaystationKeyCode, string> buttonInformation) {
		foreach(KeyValuePair<PlaystationKeyCode, string> pair in buttonInformation) {
			_KeyCodes.Add (pair.Key, CreateKeyCode(pair.Value, _ControllerIndex));
		}
	}
	
	
	/// <summary>
	/// Initializes the Axis strings that will be used to check the controller inputs, Needed for Playstation to detect
	/// values for the analog sticks and L2 / R2 triggers
	/// </summary>
	private void InitializeAxisNames() {
		Dictionary<PlaystationAxisCode, string> axisInformation = new Dictionary<PlaystationAxisCode, string>{
			{PlaystationAxisCode.LeftAnalogX, "analog 0"},
			{PlaystationAxisCode.DpadX, "analog 5"},
			{PlaystationAxisCode.RightAnalogX, "analog 3"},
			{PlaystationAxisCode.LeftAnalogY, "analog 1"},
			{PlaystationAxisCode.DpadY, "analog 6"},
			{PlaystationAxisCode.RightAnalogY, "analog 4"},
			
			{PlaystationAxisCode.L2, "analog 8"},
			{PlaystationAxisCode.R2, "analog 9"}
			
		}; 	
		
		SetupAxisNames(axisInformation);
		
		
	}
	private void SetupAxisNames (Dictionary<PlaystationAxisCode, string> axisInformation) {
		foreach(KeyValuePair<PlaystationAxisCode, string> pair in axisInformation) {
			// Example: index 0 and "analog 8" give "joystick 1 analog 8". The name must exist as
			// an axis in Unity's Input Manager, or Input.GetAxis throws.
			_AxisCodes.Add (pair.Key, "joystick " + (_ControllerIndex + 1) + " " + pair.Value);
		}
	}
	
	public KeyCode CreateKeyCode(string targetButton, int controllerIndex) {
		// Example: index 1 and "Button0" parse case-insensitively to KeyCode.Joystick2Button0. A
		// name that is not in the enum makes Enum.Parse throw.
		return (KeyCode)Enum.Parse(typeof(KeyCode), "joystick"	+ (controllerIndex + 1) + targetButton, true);
	}
	
	#region Player Input Button Methods
	
	
	/// <summary>
	/// Cross is checked first and gives a full 1. Otherwise the raw R2 value is used once it
	/// exceeds 0.2, so the multiplier stays between 0.2 and 1.
	/// </summary>
	public bool CheckPropel(out float multiplier) {
		multiplier = 0;

		if (!IsControllerConnected()) {
			return false;
		}

		if(Input.GetKey(GetJoystickButton(PlaystationKeyCode.Cross))) {
			multiplier = 1;
			return true;
		}

		float R2Value = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.R2));

		if(R2Value > 0.2f) {
			multiplier = R2Value;
			return true;
		}
		
		
		return false;
	}
	
	
	public bool CheckPlayerScreenControls() {

		if (!IsControllerConnected()) {
			return false;
		}

		return false;
	}
	

	public bool CheckContinueButton() {
		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.Cross);
	}
	
	public bool CheckBackButton() {

		if (!IsControllerConnected()) {
			return false;
		}


		return InputButtonDown(PlaystationKeyCode.Circle);
	}
	
	public bool CheckLeft(out float multiplier) {
		multiplier = 0;

		if (!IsControllerConnected()) {
			return false;
		}

		float leftStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.LeftAnalogX));
		float leftDpad = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.DpadX));
		float rightStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.RightAnalogX));
		
		// Short-circuit order is left stick, d-pad, right stick. The first source that reports
		// left supplies the multiplier; if none does, the multiplier is whatever the last call
		// wrote.
		return GetPlayerLeft(leftStick, out multiplier) || 
			GetPlayerLeft(leftDpad, out multiplier) ||
				GetPlayerLeft(rightStick, out multiplier);

	}
	
	/// <summary>
	/// Checks the player controls for right.
	/// </summary>
	/// <returns><c>true</c>, if player controls was checked, <c>false</c> otherwise.</returns>
	public bool CheckRight(out float multiplier) {
		multiplier = 0;

		if (!IsControllerConnected()) {
			return false;
		}

		float leftStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.LeftAnalogX));
		float leftDpad = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.DpadX));
		float rightStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.RightAnalogX));
		
		return GetPlayerRight(leftStick, out multiplier) || 
			GetPlayerRight(leftDpad, out multiplier) ||
				GetPlayerRight(rightStick, out multiplier);
		
	}
	
	/// <summary>
	/// Checks the menu views for just horizontal movement.
	/// </summary>
	/// <returns><c>true</c>, if menu view by horizontal was checked, <c>false</c> otherwise.</returns>
	public bool CheckMenuHorizontalAxis(out float multiplier) {
		multiplier = 0;

		if (!IsControllerConnected()) {
			return false;
		}

		float leftStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.LeftAnalogX));
		float leftDpad = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.DpadX));

		return GetMenuMultiplier(leftStick, out multiplier) || GetMenuMultiplier(leftDpad, out multiplier);
	}
	
	#region Menu Methods
	
	/// <summary>
	/// Checks the menu views for just vertical movement.
	/// </summary>
	/// <returns><c>true</c>, if menu view by vertical was checked, <c>false</c> otherwise.</returns>
	public bool CheckMenuVerticalAxis(out float multiplier) {
		multiplier = 0;

		if (!IsControllerConnected()) {
			return false;
		}

		float leftStick = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.LeftAnalogY));
		float leftDpad = Input.GetAxis(GetJoystickAxis(PlaystationAxisCode.DpadY));

		// Only the stick is inverted; the d-pad Y value is used as the device reports it.
		if(_InvertYAxis) {
			leftStick = -leftStick;
		}

		return	GetMenuMultiplier(leftStick, out multiplier) || GetMenuMultiplier(leftDpad, out multiplier) ;
	}
	
	#endregion
	
	
	/// <summary>
	/// Checks the player screen button, overridden in inspector, should be adding a player
	/// </summary>
	/// <returns><c>true</c>, if player screen add was checked, <c>false</c> otherwise.</returns>
	public bool CheckPlayerScreenAdd() {

		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.Cross);
	}


	/// <summary>
	/// Checks the player screen remove.
	/// </summary>
	/// <returns><c>true</c>, if player screen remove was checked, <c>false</c> otherwise.</returns>
	public bool CheckPlayerScreenRemove() {

		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.Circle);
	}

	/// <summary>
	/// Checks the player screen start button.
	/// </summary>
	/// <returns><c>true</c>, if player screen start was checked, <c>false</c> otherwise.</returns>
	public bool CheckPlayerScreenStart() {

		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.Cross);
	}


	/// <summary>
	/// Checks the pause button.
	/// </summary>
	/// <returns><c>true</c>, if pause button was checked, <c>false</c> otherwise.</returns>
	public bool CheckPauseButton() {

		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.Start);
	}

	public bool CheckDelayBackButton(out float delayValue) {
		// Uses the held state rather than the release, because the delay depends on the button
		// being held. This check skips the connection test.
		bool isBackButtonPressed = Input.GetKey(GetJoystickButton(PlaystationKeyCode.Circle));

		return delayedBack.CheckPress(isBackButtonPressed, out delayValue);
	}
	
	/// <summary>
	/// Checks to add a new AI to the game
	/// </summary>
	/// <returns><c>true</c>, if AI add was checked, <c>false</c> otherwise.</returns>
	public bool CheckAIAdd() {

		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.R1);
	}


	/// <summary>
	/// Checks to remove an AI from the game
	/// </summary>
	/// <returns><c>true</c>, if AI remove was checked, <c>false</c> otherwise.</returns>
	public bool CheckAIRemove() {
		if (!IsControllerConnected()) {
			return false;
		}

		return InputButtonDown(PlaystationKeyCode.L1);
	}
	
	public bool CheckToggleTeamMode() {
		return false;
	}

	public bool CheckTaunt() {
		return InputButtonDown(PlaystationKeyCode.Square);

	}
	
	#endregion
	
	#region Controller Methods
	
	/// <summary>
	/// Checks input buttonDownUp from Input.GetKeyUp, this method will process an input key after the keycode has been
	/// determined by the getJoystick and GetAxis methods.
	/// </summary>
	/// <returns><c>true</c>, if input buttonDownUp was checkedd, <c>false</c> otherwise.</returns>
	/// <param name="keyCode">Key code.</param>
	private bool InputButtonDown(PlaystationKeyCode keyCode) {
		// Despite the name, GetKeyUp fires on the frame the button is released, so every menu
		// action here triggers on release. Cross serves continue, add and start alike.
		return Input.GetKeyUp(GetJoystickButton(keyCode));
	}
	
	private string GetJoystickAxis(PlaystationAxisCode axisCode) {
		return _AxisCodes[axisCode];
	}
	
	/// <summary>
	/// Used to verify that the controller is still connected, since we have no method to detect on first start of the game
	/// </summary>
	/// <returns><c>true</c>, if dualshock4 is connected, <c>false</c> otherwise.</returns>
	public bool IsControllerConnected() {
		return _IsConnectedAction.Invoke (_ControllerIndex);
	}

	/// <summary>
	/// Gets the joystick keycode for the target keycode.
	/// </summary>
	/// <returns>The joystick button.</returns>
	/// <param name="keyCode">Key code.</param>
	protected KeyCode GetJoystickButton(PlaystationKeyCode keyCode) {
		// Throws KeyNotFoundException for buttons not mapped in InitializeControllerKeyCodes.
		return _KeyCodes[keyCode];
	}


	public bool CheckLeaderboard() {
		if (!IsControllerConnected()) {
			return false;
		}
		
		return InputButtonDown(PlaystationKeyCode.Triangle);
	}

	/// <summary>
	/// Called to see if left was pressed when moving through leaderboard screen
	/// </summary>
	public bool CheckLeaderboardLeft () {
		if (!IsControllerConnected()) {
			return false;
		}
		
		return InputButtonDown(PlaystationKeyCode.L1);
	}
	
	/// <summary>
	/// Called to see if right was pressed when moving through leaderboard screen
	/// </summary>
	public bool CheckLeaderboardRight () {
		if (!IsControllerConnected()) {
			return false;
		}
		
		return InputButtonDown(PlaystationKeyCode.R1);
	}
	
	#endregion

}
