using System.Collections;
using UnityEngine;

/// <summary>
/// A challenge run: the timer runs, hazards add time penalties, and the challenge type's rule
/// (the finish line in obstacles, every target hit in targets) ends the run. The run's time is kept
/// for the results screen, which follows after a short delay. The pause button suspends the run
/// to the pause screen, which resumes it.
/// </summary>
public class ChallengePlayScreen : BaseScreen
{
	[SerializeField]
	private GameTimerChallengeMode _GameTimer;

	[SerializeField]
	private ChallengerTimerMedalTimes _MedalTimes;

	[SerializeField]
	private PenaltyController _PenaltyController;

	/// <summary>
	/// Seconds between the end of the run and the results screen, so the finish effects are seen.
	/// </summary>
	[SerializeField]
	private float _FinishDelay = 1f;

	private IChallengeMatchType _MatchType;

	private bool _IsRunFinished;

	private bool _IsPauseLocked = true;

	public override void Enter()
	{
		_IsRunFinished = false;
		_IsPauseLocked = true;

		// The next-medal display reads the level's times from its first update.
		_MedalTimes.SetLevelMedalTimes(ChallengeLevelManager.CurrentLevelInformation.medalTimes);

		base.Enter();

		_MatchType = CreateMatchType(ChallengeLevelManager.CurrentChallengeType);
		_MatchType.Initialize(RunFinished);

		_GameTimer.gameObject.SetActive(true);
		_GameTimer.StartTimer(true);

		// The player has been held still through the countdown.
		StartCoroutine(PlayerManager.SetAllPlayersKinematic(false));

		// A pause press carried over from the countdown is ignored for a moment.
		StartCoroutine(CRDelayPauseLock());

		PlatformOverlayController.RegisterOverlayEvent(OverlayToggle);
	}

	private static IChallengeMatchType CreateMatchType(ChallengeModeType challengeType)
	{
		if (challengeType == ChallengeModeType.Target)
		{
			return new ChallengeMatchTypeTargets();
		}

		return new ChallengeMatchTypeObstacles();
	}

	private IEnumerator CRDelayPauseLock()
	{
		yield return new WaitForSeconds(0.65f);
		_IsPauseLocked = false;
	}

	public override void Exit()
	{
		TargetFrameRateController.ResetVSyncCount();
		_GameTimer.Stop();
		_GameTimer.Hide(true);

		// The clock goes back to zero once the run is over (its time is kept by then), so the
		// ghosts and the recording of the next pre-game start from the beginning of the run.
		_GameTimer.StartTimer(true);
		_GameTimer.Stop();
		PlatformOverlayController.UnregisterOverlayEvent(OverlayToggle);
		base.Exit();
	}

	public override void Suspended()
	{
		TargetFrameRateController.ResetVSyncCount();
		Hide();
		// While suspended the pause screen has the overlay; Resumed takes it back.
		PlatformOverlayController.UnregisterOverlayEvent(OverlayToggle);
		base.Suspended();
	}

	public override void Resumed()
	{
		TargetFrameRateController.SetToPlatformVSync();
		PlatformOverlayController.RegisterOverlayEvent(OverlayToggle);
		Show();
		base.Resumed();
	}

	public override void UpdateState()
	{
		if (PlatformOverlayController.IsOverlayOn)
		{
			return;
		}

		if (_MatchType != null && !_IsRunFinished)
		{
			_MatchType.CheckGameConditions();
		}

		IPlayerControl pressedPlayerControl;
		if (PlayerControlManager.CheckActiveControlsAndKeyboard(playerControl => playerControl.CheckPauseButton(), out pressedPlayerControl))
		{
			PlayerControlManager.CurrentPausedController = pressedPlayerControl;
			ExitStatePressed();
		}

		base.UpdateState();
	}

	private void OverlayToggle(bool isToggled)
	{
		// Opening the platform overlay pauses the run.
		if (isToggled)
		{
			ExitStatePressed();
		}
	}

	public override void ExitStatePressed()
	{
		if (!_IsPauseLocked && !_IsRunFinished)
		{
			if (GameOptions.AllowPause)
			{
				stateManager.SuspendState<PauseScreen>();
			}

			base.ExitStatePressed();
		}
	}

	/// <summary>
	/// A hazard hit the player: the penalty seconds go on the run's time and a "+Nsec" label rises
	/// where the player was hit. Hits after the end of the run count for nothing.
	/// </summary>
	public void PenaltyHit(int timePenalty, Vector3 position)
	{
		if (_IsRunFinished)
		{
			return;
		}

		_GameTimer.AddPenaltyTime(timePenalty);

		GameObject penaltyLabel = _PenaltyController.SpawnPenaltyTime(timePenalty, position);
		penaltyLabel.transform.parent = _PenaltyController.transform;
		penaltyLabel.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Called by the challenge type's rule when the run is complete; only the first call counts.
	/// </summary>
	private void RunFinished()
	{
		if (_IsRunFinished)
		{
			return;
		}

		_IsRunFinished = true;
		StartCoroutine(CRRunFinished());
	}

	private IEnumerator CRRunFinished()
	{
		_GameTimer.Stop();

		// The time with its penalties is the run's score.
		float runTime = _GameTimer.GetTimeInSeconds();
		SingletonBase<ChallengeScoreController>.Instance.SaveCurrentLevelRunTime(runTime);

		PlayerManager.LockAllActivePlayers();
		PlayerManager.SetAllPlayersInvulnerable();

		yield return new WaitForSeconds(_FinishDelay);

		stateManager.ChangeState<ChallengeResultsScreen>();
	}
}
