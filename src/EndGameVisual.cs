/*
 * Plays the pair of end-of-game sounds for the end condition, then shows the shared end-game
 * banner through the base visual and returns its display time.
 */
using UnityEngine;


public class EndGameVisual : GameMatchVisual
{
	public override float Show(EndGameType endGameCondition)
	{
		PlaySound(endGameCondition);

		return base.Show(endGameCondition);
	}

	private void PlaySound(EndGameType endGameCondition)
	{
		// MatchFinished, RoundWon and any value without a case show their text with no sound.
		switch(endGameCondition)
		{
			case EndGameType.ObstacleComplete:
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_GAME", 0.5f);
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Announcer_Complete", 1f);
				break;
			case EndGameType.GameFinished:
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_GAME", 0.5f);
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_Announcer_Game", 1f);
				break;
			case EndGameType.TargetComplete:
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_Target_Complete", 1f);
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Announcer_Complete", 1f);
				break;
			case EndGameType.Timeout:
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_Times_Up", 1f);
				SingletonBase<SFXManager>.Instance.PlaySound("SFX_Announcer_Time", 1f);
				break;
		}
	}
}
