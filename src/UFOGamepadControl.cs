/*
 * Adapts an InControl input device to the UFO controls: an Action2 press triggers force push, held
 * Action1 boosts, and the left stick supplies the joystick vector.
 */
using UnityEngine;
using InControl;

public class UFOGamepadControl : IUFOControl {

	private InputDevice _Device;

	public UFOGamepadControl(InputDevice device) {
		_Device = device;
	}

	public bool CheckForcePush() {
		return _Device.Action2.WasPressed;
	}

	public bool CheckBoost() {
		return _Device.Action1.IsPressed;
	}

	public Vector2 GetJoystickVector() {
		return _Device.LeftStick.Vector;
	}
}
