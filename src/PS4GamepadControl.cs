using System;
using UnityEngine;
/**
 * PS4GamepadControl inherits the PlaystationBaseControl class and implements the IControllerVibrate. This
 * is mostly the same as the PS3GamepadControl, except it also provides the functions SetGamepadColor and
 * ResetGamePadColor.
 */
public class PS4GamepadControl : PlaystationBaseControl, IControllerVibrate
{
    public PS4GamepadControl(int index, Func<int, bool> isConnectedAction) : base(index, isConnectedAction)
    {
        ControllerType = AssignedControlType.PS4GamePad;
        _InvertYAxis = true;
    }

    /// <summary>
    /// Apart from the connection check, this does not change the colour.
    /// </summary>
    public void SetGamepadColor(Color targetColor)
    {
        if (!IsControllerConnected())
        {
            return;
        }
    }

    public void ResetGamePadColor()
    {
    }

    public void Vibrate(float intensity)
    {
        Vibrate(intensity, intensity);
    }

    /// <summary>
    /// This has no effect, so PS4 pads never vibrate.
    /// </summary>
    public void Vibrate(float leftMotor, float rightMotor)
    {
    }

    public void StopVibrate()
    {
        
    }
}
