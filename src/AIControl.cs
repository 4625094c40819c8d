/*
 * Implements IPlayerControl for AI-driven players by reporting no input at all: every check
 * returns false and every out value is zero. Code that polls controls through the interface
 * therefore sees an idle device, and no menu, pause or gameplay action is ever triggered from it.
 */
using UnityEngine;

/**
 * AIControl takes care of what the AI has access to control. This class completely overrides everything, thus
 * is the reason all functions return False.
 */
public class AIControl : IPlayerControl
{
	public AIControl()
	{
		// Starts at -1, the same initial slot value GamepadControl and KeyboardControl use; the
		// public setter lets callers assign a slot later.
		PlayerSlotIndex = -1;
        ControllerType = AssignedControlType.AI;
	}

	public AssignedControlType ControllerType
	{
		get;
		set;
	}

	public int PlayerSlotIndex
	{
		get;
		set;
	}

	public bool CheckPlayerScreenAdd()
	{
		return false;
	}

	public bool CheckPlayerScreenRemove()
	{
		return false;
	}

	public bool CheckPlayerScreenStart()
	{
		return false;
	}

	public bool CheckPlayerScreenControls()
	{
		return false;
	}

	public bool CheckContinueButton()
	{
		return false;
	}

	public bool CheckBackButton()
	{
		return false;
	}

    public bool CheckDelayBackButton(out float delayValue)
    {
        // Out parameters must be assigned even on a false return, and zero keeps any caller that
        // reads the value anyway from moving or scaling anything.
        delayValue = 0;
        return false;
    }

    public bool CheckPauseButton()
	{
		return false;
	}

	public bool CheckPropel(out float multiplier)
	{
		multiplier = 0f;
		return false;
	}

	public bool CheckLeft(out float multiplier)
	{
		multiplier = 0f;
		return false;
	}

	public bool CheckRight(out float multiplier)
	{
		multiplier = 0f;
		return false;
	}

	public bool CheckMenuHorizontalAxis(out float multiplier)
	{
		multiplier = 0f;
		return false;
	}

	public bool CheckMenuVerticalAxis(out float multiplier)
	{
		multiplier = 0f;
		return false;
	}

	public bool CheckAIAdd()
	{
		return false;
	}

	public bool CheckAIRemove()
	{
		return false;
	}

	public bool CheckToggleTeamMode()
	{
		return false;
	}

	public bool CheckTaunt()
	{
		return false;
	}

	public bool CheckLeaderboard()
	{
		return false;
	}

	public bool CheckLeaderboardLeft()
	{
		return false;
	}

	public bool CheckLeaderboardRight()
	{
		return false;
	}
}
