/*
 * Adapts an InControl InputDevice to IPlayerControl and IControllerVibrate. Gameplay checks read
 * held state (IsPressed and raw stick values), while menu and screen checks read edge state
 * (WasPressed, WasReleased) so they fire once per press. Stick and D-pad values go through the
 * BaseGamepadControl helpers: a 0.24 dead zone for turning, and a 0.75 threshold with a 0.15 s
 * repeat delay for menus. Both menu axes share the single inherited mNextEvent timer. Vibration
 * only reaches XInputDevice instances; calls on other devices are ignored.
 */
using InControl;
using System.Linq;
using UnityEngine;

/**
 *  GamepadControl is interpreted based on what device we're getting controls with. These controls are theoretically the default world
 *  when the player changes their controls. Since GamepadControl is the only one dependent on InControl, the logic from the controls
 *  need to be interpreted as whatever the player decided on. This means that we can easily change what buttons we want to use first.
 * 
 * Uses the InControl library: http://www.gallantgames.com/pages/incontrol-an-introduction
 */
public class GamepadControl : BaseGamepadControl, IControllerVibrate, IPlayerControl
{
    private AssignedControlType controllerType;

    /// <summary>
    /// Keeps hold-timing state across frames, so each control owns its own instance; the 0.6 s
    /// duration comes from ACT_BACK_DELAY_TIME.
    /// </summary>
    private DelayedButtonPress delayedBack = new DelayedButtonPress(ACT_BACK_DELAY_TIME);
    private InputDevice _Device;
    private int playerSlotIndex = -1;
    #region Public properties

    public InputDevice Device
    {
        get
        {
            return _Device;
        }
    }

    public AssignedControlType ControllerType
    {
        get { return controllerType; }
        set { controllerType = value; }
    }

    public int PlayerSlotIndex
    {
        get { return playerSlotIndex; }
        set { playerSlotIndex = value; }
    }

    #endregion

    #region Constructors and destructors

    public GamepadControl(InputDevice device)
    {
        ControllerType = AssignedControlType.GamePad;
        _Device = device;
    }


    public bool HasStartButton
    {
        get
        {
            // Re-evaluated on every call: it skips null entries and looks for any control whose
            // Target is Start.
            return _Device.Controls.Where(control => control != null).Any(inputControl => inputControl.Target == InControl.InputControlType.Start);
        }
    }

    #endregion


    #region IPlayerControls interface

    public bool CheckPropel(out float multiplier)
    {
        multiplier = 0;
        // Action1 or either trigger gives a fixed multiplier of 1; how far a trigger is pressed is
        // not used.
        if (Device.Action1.IsPressed || Device.RightTrigger.IsPressed || Device.LeftTrigger.IsPressed)
        {
            multiplier = 1;
            return true;
        }
        return false;
    }

    public bool CheckPlayerScreenControls()
    {
        return Device.Action4.WasPressed;
    }

    public bool CheckContinueButton()
    {
        return Device.Action1.WasPressed;
    }

    public bool CheckBackButton()
    {
        return Device.Action2.WasPressed;
    }

    public bool CheckLeft(out float multiplier)
    {
        // The sources are tried in order (left stick, D-pad, right stick), and the first one past
        // the dead zone supplies the multiplier. GetPlayerLeft returns the negated axis, so a
        // positive value means left: LeftStickX -0.5 gives 0.5 and true.
        return GetPlayerLeft(Device.LeftStickX, out multiplier) || GetPlayerLeft(Device.DPadX, out multiplier) || GetPlayerLeft(Device.RightStickX, out multiplier);
    }

    public bool CheckRight(out float multiplier)
    {
        // GetPlayerRight also negates, so right turns come out negative: LeftStickX 0.6 gives
        // -0.6. KeyboardControl.CheckRight uses the same sign.
        return GetPlayerRight(Device.LeftStickX, out multiplier) || GetPlayerRight(Device.DPadX, out multiplier) || GetPlayerRight(Device.RightStickX, out multiplier);
    }

    public bool CheckMenuHorizontalAxis(out float multiplier)
    {
        // True only when GetDirection emits ±1. The left-stick call arms the shared timer, so a
        // stick at 0.8 at t=10 yields +1, and every axis then yields 0 until t=10.15.
        return GetMenuMultiplier(Device.LeftStickX, out multiplier) || GetMenuMultiplier(Device.DPadX, out multiplier);
    }

    public bool CheckMenuVerticalAxis(out float multiplier)
    {
        return GetMenuMultiplier(Device.LeftStickY, out multiplier) || GetMenuMultiplier(Device.DPadY, out multiplier);
    }

    public bool CheckPlayerScreenAdd()
    {
        return Device.Action1.WasPressed;
    }

    public bool CheckPlayerScreenRemove()
    {
        // Removal fires when Action2 is released, whereas CheckBackButton reacts to the press of
        // the same button.
        return Device.Action2.WasReleased;
    }

    /// <summary>
    /// Run from the player ready screen to check if the start button has been pressed.
    /// </summary>
    public bool CheckPlayerScreenStart()
    {
        return Device.Action1.WasPressed;
    }

    public bool CheckPauseButton()
    {
        // Devices without a mapped Start button pause with Action4, the same button used by
        // CheckPlayerScreenControls and CheckLeaderboard.
        if (HasStartButton)
            return _Device.GetControl(InControl.InputControlType.Start).WasPressed;
        else
            return Device.Action4.WasPressed;
    }

    public bool CheckDelayBackButton(out float delayValue)
    {
        bool isDown = Device.Action2.IsPressed;
        // This must be polled every frame so that DelayedButtonPress sees the release and resets.
        // It returns true once per hold, after 0.6 s, while delayValue ramps from 0 to 1.
        return delayedBack.CheckPress(isDown, out delayValue);
    }

    public bool CheckAIAdd()
    {
        return Device.RightBumper.WasPressed;
    }

    public bool CheckAIRemove()
    {
        return Device.LeftBumper.WasPressed;
    }
    
    public bool CheckToggleTeamMode()
    {
        // Any of the four D-pad directions toggles team mode.
        return Device.DPadDown.WasPressed || Device.DPadUp.WasPressed || Device.DPadLeft.WasPressed || Device.DPadRight.WasPressed;
    }

    public bool CheckTaunt()
    {
        return Device.Action3.WasPressed;
    }

    #endregion

    public void Vibrate(float intensity)
    {
        // Only XInputDevice supports vibration here; any other device type returns without effect.
        var xdevice = _Device as XInputDevice;
        if (xdevice == null)
            return;

        xdevice.Vibrate(intensity);
    }

    public void Vibrate(float leftMotor, float rightMotor)
    {
        var xdevice = _Device as XInputDevice;
        if (xdevice != null)
        {
            xdevice.Vibrate(leftMotor, rightMotor);
        }
    }

    public void StopVibrate()
    {
        var xdevice = _Device as XInputDevice;
        if (xdevice != null)
        {
            xdevice.Vibrate(0);
        }
    }

    public bool CheckLeaderboard()
    {
        return Device.Action4.WasPressed;
    }

    public bool CheckLeaderboardLeft()
    {
        // The leaderboard left and right checks reuse the bumpers that CheckAIRemove and
        // CheckAIAdd read.
        return Device.LeftBumper.WasPressed;
    }

    public bool CheckLeaderboardRight()
    {
        return Device.RightBumper.WasPressed;
    }

    #region Static and constant fields

    // Duration in seconds the back button needs to be held down.
    protected const float ACT_BACK_DELAY_TIME = 0.6f;

    #endregion
}
