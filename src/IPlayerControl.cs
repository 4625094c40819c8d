using UnityEngine;

/// <summary>
/// One way a player can give input: a keyboard layout, a gamepad or the AI. Every check answers
/// for the current frame only; the out values carry how far a stick or trigger is pushed.
/// </summary>
public interface IPlayerControl
{
    AssignedControlType ControllerType { get; }

    /// <summary>
    /// The player slot this control holds, or -1 while it holds none.
    /// </summary>
    int PlayerSlotIndex { get; set; }

    bool CheckPropel(out float multiplier);

    bool CheckLeft(out float multiplier);

    bool CheckRight(out float multiplier);

    bool CheckTaunt();

    bool CheckPauseButton();

    bool CheckContinueButton();

    bool CheckBackButton();

    /// <summary>
    /// True once the back button has been held long enough; delayValue is the progress of the hold
    /// from 0 to 1.
    /// </summary>
    bool CheckDelayBackButton(out float delayValue);

    /// <summary>
    /// Positive multiplier means right.
    /// </summary>
    bool CheckMenuHorizontalAxis(out float multiplier);

    /// <summary>
    /// Positive multiplier means up.
    /// </summary>
    bool CheckMenuVerticalAxis(out float multiplier);

    bool CheckPlayerScreenAdd();

    bool CheckPlayerScreenRemove();

    bool CheckPlayerScreenStart();

    bool CheckPlayerScreenControls();

    bool CheckAIAdd();

    bool CheckAIRemove();

    bool CheckToggleTeamMode();

    bool CheckLeaderboard();

    bool CheckLeaderboardLeft();

    bool CheckLeaderboardRight();
}
