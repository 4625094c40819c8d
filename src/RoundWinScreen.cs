/*
 * Round-win screen. On Enter it shows the heart-drop visual or the standard round-win visual and
 * waits for the time that Show returns. It then fades out, resets the game and switches to the
 * pre-game state.
 */
using UnityEngine;
using System.Collections;

public class RoundWinScreen : BaseScreen
{
	[SerializeField]
	private RoundWinVisual _RoundWinVisual;

	[SerializeField]
	private HeartDropRoundVisual _HeartDropRoundVisual;

	public override void Enter ()
	{
		base.Enter ();
		StartCoroutine(WaitToChangeState());
	}

	private IEnumerator WaitToChangeState()
	{
		if (MatchTypeController.IsCurrentMatchType (MatchType.HeartDrop ))
		{
			yield return new WaitForSeconds(_HeartDropRoundVisual.Show(EndGameType.RoundWon));
		}
		else
		{
			yield return new WaitForSeconds(_RoundWinVisual.Show(EndGameType.RoundWon));
		}

		SingletonBase<TransitionEffectScreen>.Instance.FadeOut(FadeOutComplete);
	}

    private void FadeOutComplete()
	{
        SingletonBase<GameResetter>.Instance.Reset();
		stateManager.ChangeState<PreGameState>();
	}
}
