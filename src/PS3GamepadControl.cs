/*
 * Configures PlaystationBaseControl as a PS3GamePad with an inverted Y axis. Vibration calls are
 * accepted but do nothing: the single-intensity form forwards to the empty two-motor form.
 */
using System;
using UnityEngine;

/**
 * PS3GamepadControl inherits PlaystationBaseControl and implements the interface to IControllerVibrate.
 */
public class PS3GamepadControl : PlaystationBaseControl, IControllerVibrate
{
    public PS3GamepadControl(int index, Func<int, bool> isConnectedAction) : base(index, isConnectedAction)
    {
        ControllerType = AssignedControlType.PS3GamePad;
        _InvertYAxis = true;
    }

    public void Vibrate(float intensity)
    {
        Vibrate(intensity, intensity);
    }

    public void Vibrate(float leftMotor, float rightMotor)
    {
    }

    public void StopVibrate()
    {
    }
}
