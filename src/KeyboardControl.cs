/*
 * Implements IPlayerControl for a keyboard player through assignable KeyCode properties. Some
 * actions use fixed keys instead: Return, Escape, P, O, Space, L, R and Tab. Held actions use
 * Input.GetKey, and single-press actions use GetKeyDown or GetKeyUp, so each fires in the frame of
 * the press or release. Turning ramps its multiplier through a separate VariableKeyMagnitude per
 * direction, which is reset whenever that key is up. Key properties left unassigned hold
 * KeyCode.None.
 */
using InControl;
using System.Linq;
using UnityEngine;

public class KeyboardControl : IControllerConnected, IPlayerControl
{
    private VariableKeyMagnitude leftKeyMagnitude = new VariableKeyMagnitude();
    private VariableKeyMagnitude rightKeyMagnitude = new VariableKeyMagnitude();
    private DelayedButtonPress delayedBack = new DelayedButtonPress(0.6f);

    #region IPlayerControl interface

    /// <summary>
    /// Unlike AIControl and GamepadControl, the constructor leaves ControllerType at its default
    /// enum value.
    /// </summary>
    public KeyboardControl()
    {
        PlayerSlotIndex = -1;
    }

    public AssignedControlType ControllerType
    {
        get;
        set;
    }


    public KeyCode PropelKey
    {
        get;
        set;
    }

    public KeyCode BackKey
    {
        get;
        set;
    }

    public KeyCode DownKey
    {
        get;
        set;
    }

    public KeyCode TurnLeftKey
    {
        get;
        set;
    }

    public KeyCode TurnRightKey
    {
        get;
        set;
    }

    public KeyCode StartKey
    {
        get;
        set;
    }

    public KeyCode RemovePlayerKey
    {
        get;
        set;
    }

    public KeyCode ViewControlsKey
    {
        get;
        set;
    }

    public KeyCode TauntKey
    {
        get;
        set;
    }

    public int PlayerSlotIndex
    {
        get;
        set;
    }

    public KeyCode DebugKeyForDisconnect
    {
        get;
        set;
    }

    #endregion

    #region IPlayerControl Interface

    public bool CheckPropel(out float multiplier)
    {
        multiplier = 0;
        // Holding the key gives a constant multiplier of 1 every frame.
        if (Input.GetKey(PropelKey))
        {
            multiplier = 1;
            return true;
        }
        return false;
    }

    public bool CheckPlayerScreenControls()
    {
        return Input.GetKeyDown(ViewControlsKey);
    }

    public bool CheckContinueButton()
    {
        return Input.GetKeyDown(KeyCode.Return);
    }

    public bool CheckBackButton()
    {
        return Input.GetKeyDown(BackKey);
    }

    public bool CheckLeft(out float multiplier)
    {
        return CheckTurn(TurnLeftKey, leftKeyMagnitude, out multiplier);
    }

    public bool CheckRight(out float multiplier)
    {
        // The magnitude is negated so right turns are negative, matching GamepadControl: a
        // magnitude of 0.4 becomes -0.4.
        bool didTurn = CheckTurn(TurnRightKey, rightKeyMagnitude, out multiplier);
        multiplier *= -1;
        return didTurn;
    }

    /// <summary>
    /// While the key is held, the multiplier is whatever StartIncrease returns, or 1 if no
    /// magnitude object is given. Once the key is up, the magnitude is reset so the next press
    /// starts its ramp again. Left and right use separate objects, so they ramp independently, and
    /// both rely on being polled every frame to see the release.
    /// </summary>
    private bool CheckTurn(KeyCode turnKey, VariableKeyMagnitude keyMagnitude, out float multiplier)
    {
        multiplier = 0f;
        if (Input.GetKey(turnKey))
        {
            multiplier = 1f;
            if (keyMagnitude != null)
            {
                multiplier = keyMagnitude.StartIncrease();
            }
            return true;
        }

        if (keyMagnitude != null)
        {
            keyMagnitude.ResetMagnitude();
        }

        return false;
    }

    public bool CheckMenuHorizontalAxis(out float multiplier)
    {
        bool changedValue = false;

        multiplier = 0;

        if (Input.GetKeyDown(TurnLeftKey))
        {
            multiplier = -1;
            changedValue = true;
        }

        // The right key is checked second, so if both keys go down in the same frame the result is
        // 1.
        if (Input.GetKeyDown(TurnRightKey))
        {
            multiplier = 1;
            changedValue = true;
        }

        return changedValue;
    }

    public bool CheckMenuVerticalAxis(out float multiplier)
    {
        multiplier = 0;
        bool changedValue = false;

        // DownKey gives -1 and PropelKey acts as up with +1; if both are pressed in the same
        // frame, +1 wins.
        if (Input.GetKeyDown(DownKey))
        {
            multiplier = -1;
            changedValue = true;
        }


        if (Input.GetKeyDown(PropelKey))
        {
            multiplier = 1;
            changedValue = true;
        }

        return changedValue;
    }

    public bool CheckPlayerScreenAdd()
    {
        // PropelKey also joins a player, besides propelling and moving menus up.
        return Input.GetKeyDown(PropelKey);
    }

    public bool CheckPlayerScreenRemove()
    {
        // Removal fires on key release, not on press.
        return Input.GetKeyUp(RemovePlayerKey);
    }

    /// <summary>
    /// Run from the player ready screen to check if the start button has been pressed.
    /// </summary>
    public bool CheckPlayerScreenStart()
    {
        return Input.GetKeyDown(StartKey);
    }

    public bool CheckPauseButton()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public bool CheckDelayBackButton(out float delayValue)
    {
        bool isDown = Input.GetKey(BackKey);
        // The same 0.6 s hold rule as the gamepad; this must be polled every frame so releasing
        // the key resets the timer.
        return delayedBack.CheckPress(isDown, out delayValue);
    }

    public bool CheckAIAdd()
    {
        return Input.GetKeyDown(KeyCode.P);
    }

    public bool CheckAIRemove()
    {
        return Input.GetKeyDown(KeyCode.O);
    }

    public bool CheckToggleTeamMode()
    {
        return Input.GetKeyDown(KeyCode.Space);
    }

    public bool CheckTaunt()
    {
        return Input.GetKeyDown(TauntKey);
    }

    public bool CheckLeaderboard()
    {
        return Input.GetKeyDown(KeyCode.L);
    }

    public bool CheckLeaderboardLeft()
    {
        return Input.GetKeyDown(KeyCode.R);
    }

    public bool CheckLeaderboardRight()
    {
        return Input.GetKeyDown(KeyCode.Tab);
    }

    public bool IsControllerConnected()
    {
        // A keyboard is always reported as connected.
        return true;
    }

    #endregion
}
