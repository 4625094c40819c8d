using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InControl;

/// <summary>
/// Static registry with two lists: playerControls holds every control that could join (the keyboard
/// layouts first, then gamepads), and activePlayerControls holds the ones that have joined. A
/// control can be possible without being active.
/// </summary>
public static class PlayerControlManager {

	/// <summary>
	/// List for all of the controllers connected
	/// </summary>
	private static List<IPlayerControl> playerControls = new List<IPlayerControl>();
	public delegate void PlayerControlsChangedDelegate();
	public static event PlayerControlsChangedDelegate PlayerControlsChanged;
	
	/// <summary>
	/// Counts joined controls only, not possible ones.
	/// </summary>
	public static int PlayerCount {
		get {
			return activePlayerControls.Count;
		}
	}

	/// <summary>
	/// Read-only wrapper over the live list, so callers see later additions but cannot change the
	/// list.
	/// </summary>
	public static  ReadOnlyCollection<IPlayerControl> PossiblePlayerControls {
		get {
			return playerControls.AsReadOnly ();
		}
	}

	public static ReadOnlyCollection<IPlayerControl> ActivePlayerControls {
		get {
			return activePlayerControls.AsReadOnly();
		}
	}

	/// <summary>
	/// <para>Restricted player control is for when you need to stop or allow other players to have priority, this means that
	/// only allocated menu control keys will be allowed.</para> 
	/// <para>A global keyboard control assigned to player 0  will pickup on the spacebar whereas
	/// the Nintendo WiiU controller will not be restricted.</para>
	/// </summary>
	public static bool RestrictedPlayerControl { get; private set; } 
	
	/// <summary>
	/// List of controllers are actually controlling the player
	/// </summary>
	private static List<IPlayerControl> activePlayerControls = new List<IPlayerControl>();

	public static bool DeviceHasBeenDetached { get; set; }
	/// <summary>
	/// The controller that is paused or first input to press start
	/// </summary>
	public static IPlayerControl CurrentPausedController { get; set; }

	public static IUFOControl UFOCOntroller {get; set;}

	/// <summary>
	/// The first controller that gets detected when using AnyContinueButton
	/// </summary>
	public static IPlayerControl FirstControllerWithInput{ get; private set; }
	public static IHeartDropControl HeartDropControl { get; set; }
	
	
	/// <summary>
	/// Clearing first makes a repeat call rebuild the list instead of adding to it. The order puts
	/// WASD at index 0 and Arrows at index 1, and AddNewPlayerControl uses these indexes as slot
	/// numbers when no index is given.
	/// </summary>
	public static void SetupPossiblePlayerControls() {
		playerControls.Clear();
		SetupKeyboardControls();
		SetupPS4Controls();
		SetupPS3Controls();
		SetupWiiUControls();
		SetupDefaultControllers();
	}


	
	
	private static void SetupPS3Controls() {
	}
	

	private static void SetupPS4Controls() {
	}
	
	/// <summary>
	/// One GamepadControl is made for each device InControl knows at this moment. Devices that
	/// appear later are reported through DeviceAttached.
	/// </summary>
	private static void SetupDefaultControllers () {
		// Taken off first, so setting up again does not listen twice.
		InputManager.OnDeviceAttached -= DeviceAttached;
		InputManager.OnDeviceDetached -= DeviceDetached;
		InputManager.OnDeviceAttached += DeviceAttached;
		InputManager.OnDeviceDetached += DeviceDetached;
		
		foreach (InputDevice inputDevice in InputManager.Devices) {
			playerControls.Add(new GamepadControl(inputDevice));
		}

		SetupDefaultUFOControllerForTesting();
		SetupDefaultHeartDropControl();
		
	}

	/// <summary>
	/// Debug builds only. It uses the first InControl device, which is the same device the first
	/// GamepadControl wraps.
	/// </summary>
	private static void SetupDefaultUFOControllerForTesting() {
		if (Debug.isDebugBuild) {
			if (InputManager.Devices.Count > 0) {
				UFOCOntroller = new UFOGamepadControl(InputManager.Devices[0]);
			}


		}

	}

	private static void SetupDefaultHeartDropControl() {
		if (Debug.isDebugBuild) {
			HeartDropControl = new MouseHeartDropControl();
		}
	}

	private static void SetupWiiUControls() {
	}
	
	private static void SetupKeyboardControls() {
		
		// S and DownArrow are each both DownKey and TauntKey, and Escape is both back and remove
		// on WASD, so one press can satisfy two checks.
		KeyboardControl WASDControl = new KeyboardControl {
			ControllerType = AssignedControlType.WASD,
			PropelKey = KeyCode.W,
			TurnLeftKey = KeyCode.A,
			TurnRightKey = KeyCode.D,
			DownKey = KeyCode.S,
			StartKey = KeyCode.Space,
			RemovePlayerKey = KeyCode.Escape,
			BackKey = KeyCode.Escape,
			TauntKey = KeyCode.S,
			ViewControlsKey = KeyCode.Q,
			DebugKeyForDisconnect = KeyCode.X
		};


		KeyboardControl ArrowControl = new KeyboardControl
		{ 
			ControllerType = AssignedControlType.Arrows,
			PropelKey = KeyCode.UpArrow,
			TurnLeftKey = KeyCode.LeftArrow,
			TurnRightKey = KeyCode.RightArrow,
			DownKey = KeyCode.DownArrow,
			StartKey = KeyCode.Return,
			RemovePlayerKey = KeyCode.Backspace,
			BackKey = KeyCode.Escape,
			TauntKey =KeyCode.DownArrow,
			ViewControlsKey = KeyCode.L,
			DebugKeyForDisconnect = KeyCode.M
		};

		playerControls.Add(WASDControl);
		playerControls.Add(ArrowControl);

		
	}
	
	
	#region Input Device Change Notes
	
	

	/// <summary>
	/// if we add a player control to the possible category do we add that we are expecting it to be added
	/// check in to see if it already exists because they might have alreay existed
	/// </summary>
	/// <param name="inputDevice">Input device.</param>
	private static void DeviceAttached(InputDevice inputDevice) {
		
		bool foundInputDevice = false;
		foreach(GamepadControl control in playerControls.OfType<GamepadControl>()) {
			if(control.Device == inputDevice) {
				foundInputDevice = true;
			}
		}
		if(!foundInputDevice)
		{
			playerControls.Add(new GamepadControl(inputDevice));
		}
		
		
	}
	
	/// <summary>
	/// Only sets the flag; the control stays in both lists. Nothing in this class clears the flag.
	/// </summary>
	private static void DeviceDetached(InputDevice inputDevice) {
		DeviceHasBeenDetached = true;
	}
	
	#endregion
	

	public static bool IsInCurrentDevices(InputDevice inputDevice) {
		return InputManager.Devices.Contains(inputDevice);
	}
	
	/// <summary>
	/// Checks to see if the input device is as per the possible device controls, just checking for any that haven't been detected
	/// </summary>
	/// <returns><c>true</c>, if in possible devices was IDed, <c>false</c> otherwise.</returns>
	/// <param name="inputDevice">Input device to check</param>
	public static bool IsDeviceInPossibleControls(InputDevice inputDevice, out GamepadControl gamePadControl) {
		// Matches only when both the stored device and the argument are UnityInputDevice
		// instances. Otherwise it returns false and gamePadControl stays null.
		gamePadControl = null;
		foreach(GamepadControl control in playerControls.OfType<GamepadControl>()) {
			
			UnityInputDevice device = control.Device as UnityInputDevice;
			UnityInputDevice input = inputDevice as UnityInputDevice;
			if(device != null && input != null) {
				if(control.Device == inputDevice) {
					Debug.Log("Device: " + control.Device.Meta);
					Debug.Log("Input: " + inputDevice.Meta);
					gamePadControl = control;
					return true;
				}
			}
			
		}
		
		return false;
	}
	
	public static void RemoveAllAIControls() {
		activePlayerControls.RemoveAll (playerControl => playerControl.ControllerType == AssignedControlType.AI);
	}
	
	/// <summary>
	/// Null or already-joined controls return without raising PlayerControlsChanged. When the
	/// player count is already at MaxPlayers, nothing is added but the event still fires.
	/// </summary>
	public static void AddNewPlayerControl (IPlayerControl playerControl, int index) {
		if (playerControl == null || activePlayerControls.Contains (playerControl)) {
			return;
		}
		
		if (PlayerCount < PlayerManager.MaxPlayers) {
			activePlayerControls.Add (playerControl);
			// With index -1, the slot becomes the control's position in the possible list, for
			// example 1 for the Arrows layout.
			for (int i = 0; i < playerControls.Count; i ++ ) {
				if(playerControls[i] == playerControl) {
					playerControl.PlayerSlotIndex = index != -1 ? index : i;
					
				}
			}
			
			// AI controls override the loop's result. With index -1 they take the next slot, so
			// an AI joining two players gets slot 2.
			if(playerControl.ControllerType == AssignedControlType.AI) {
				playerControl.PlayerSlotIndex = index != -1 ? index : activePlayerControls.Count - 1;
			}
		}
		
		
		if (PlayerControlsChanged != null) {
			PlayerControlsChanged();
		}
	}
	
	public static void AddWiiUGamepadToActiveControls() {
	}
	
	public static void RemoveWiiUGamepadFromActiveControls() {
	}
	
	/// <summary>
	/// Removes a specific control Instance of a control 
	/// </summary>
	/// <param name="playerControl">Player control to remove</param>
	public static void RemovePlayerControl(IPlayerControl playerControl) {
				
		// Unknown controls return without raising the event.
		if (activePlayerControls == null || !activePlayerControls.Contains(playerControl)) {
			return;
		}
		
		activePlayerControls.Remove (playerControl);
		// -1 marks the control as holding no slot.
		playerControl.PlayerSlotIndex = -1;

		if (PlayerControlsChanged != null) {
			PlayerControlsChanged();
		}
	}
	
	/// <summary>
	/// Removes all player controls.
	/// </summary>
	public static void ClearPlayerControls() {
		// Unlike RemovePlayerControl, this neither resets PlayerSlotIndex nor raises
		// PlayerControlsChanged.
		if (activePlayerControls != null) {
			activePlayerControls.Clear ();
		} else {
			Debug.LogWarning("Active Player Controls list is null");
		}
		
	}
	
	public static bool AnyContinueButtonPressed() {
		return CheckButtonPress (playerControl => playerControl.CheckContinueButton ());
	}
	
	/// <summary>
	/// Scans every possible control, joined or not, and stops at the first match, so keyboards win
	/// ties. FirstControllerWithInput is set only once and is never reset here. Always false while
	/// the platform overlay is on.
	/// </summary>
	public static bool CheckButtonPress(System.Func<IPlayerControl, bool> buttonToCheckFunc) {
		
		if (PlatformOverlayController.IsOverlayOn) {
			return false;
		}
		
		foreach (IPlayerControl iPlayerControl in PossiblePlayerControls) {
			if (buttonToCheckFunc.Invoke (iPlayerControl)) {
				if(FirstControllerWithInput == null) {
					FirstControllerWithInput = iPlayerControl;
				}
				return true;
			}
		}
		
		return false;
	}
	/// <summary>
	/// Checks the active controls and keyboard for anykeys for input.
	/// </summary>
	/// <returns><c>true</c>, if active controls and keyboard was checked, <c>false</c> otherwise.</returns>
	/// <param name="buttonToCheckFunc">Button to check func.</param>
	/// <param name="triggeredPlayerControl">Triggered player control.</param>
	public static bool CheckActiveControlsAndKeyboard(System.Func<IPlayerControl, bool> buttonToCheckFunc, out IPlayerControl triggeredPlayerControl) {
		triggeredPlayerControl = null;
		// Joined controls plus every keyboard layout, joined or not; the first match in
		// possible-list order is reported.
		foreach(IPlayerControl control in PossiblePlayerControls) {
			bool isKeyboard = control is KeyboardControl;

			if(ActivePlayerControls.Contains(control) || isKeyboard) {
				if(buttonToCheckFunc.Invoke(control)) 	{
					triggeredPlayerControl = control;
					return true;
				}
			}
		}

		return false;
	}

	public static IEnumerable<IPlayerControl> GetKeyboardControls() {
		return PossiblePlayerControls.Where(playerControl => playerControl is KeyboardControl);
	}

	/// <summary>
	/// Gets the controls that are usable when paused
	/// </summary>
	/// <returns>The current paused controllers.</returns>
	public static IEnumerable<IPlayerControl> GetCurrentPausedControllers() {
		// The keyboards are always usable while paused, together with the pausing controller and,
		// in challenge mode, the first joined control. Each control appears only once.
		List<IPlayerControl> controlList = GetKeyboardControls().ToList();

		if(CurrentPausedController != null && !controlList.Contains(CurrentPausedController)) {
			controlList.Add(CurrentPausedController);
		}

		if(SingletonBase<PlayerOptions>.Instance.IsInChallengeMode) {
			IPlayerControl challengePlayerController = ActivePlayerControls.FirstOrDefault();
			if(challengePlayerController != null) {
				if(!controlList.Contains(challengePlayerController)){
					controlList.Add(challengePlayerController);
				}
			}
		}
		
		return controlList;
	}
}
