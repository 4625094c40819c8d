using UnityEngine;

/// <summary>
/// Puts the game back for the next round, for the menus, or for the next challenge run.
/// </summary>
public class GameResetter : SingletonBase<GameResetter>
{
	/// <summary>
	/// The challenge run's clock, on its own HUD: a run left from the pause menu, or restarted after
	/// its quit was declined, is never exited, so leaving for the menus or a new run puts it away.
	/// </summary>
	[SerializeField]
	private GameTimerChallengeMode _ChallengeTimer;

	/// <summary>
	/// Between rounds and before a rematch or restart: normal speed, the level back in its starting
	/// state, no camera targets of the old players, and the match type stopped.
	/// </summary>
	public void Reset()
	{
		SingletonBase<TimeController>.Instance.SetTimeScale(1f);
		SingletonBase<WorldManager>.Instance.Reset();
		CameraController.Reset();

		if (MatchTypeController.CurrentMatchType != null)
		{
			MatchTypeController.CurrentMatchType.Reset();
		}
	}

	/// <summary>
	/// Leaving the match for the menus: also the rounds played and the players are cleared.
	/// </summary>
	public void ResetFullGame()
	{
		// The match type stops first, so clearing the players counts as no defeat.
		Reset();
		RoundWinController.Reset();
		PlayerManager.ClearPlayers();
		SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = false;
		PutAwayChallengeTimer();
	}

	/// <summary>
	/// Before a challenge run and after its results: normal speed, the level back in its starting
	/// state, and the run's player, camera targets, time and clock cleared.
	/// </summary>
	public void ResetChallengeGame()
	{
		SingletonBase<TimeController>.Instance.SetTimeScale(1f);
		SingletonBase<WorldManager>.Instance.Reset();
		CameraController.Reset();
		PlayerManager.ClearPlayers();
		SingletonBase<ChallengeScoreController>.Instance.ClearThisChallengeRun();
		PutAwayChallengeTimer();
	}

	/// <summary>
	/// The challenge clock stopped at zero and hidden, as the run's play screen leaves it on its exit.
	/// </summary>
	private void PutAwayChallengeTimer()
	{
		if (_ChallengeTimer != null)
		{
			_ChallengeTimer.StartTimer(true);
			_ChallengeTimer.Stop();
			_ChallengeTimer.Hide(false);
		}
	}
}
