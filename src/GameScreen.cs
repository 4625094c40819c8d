/*
 * Runs a versus match while this is the active state. Enter starts the timer display, notifies the
 * current match type and OnBeginMatch listeners, unfreezes players, and subscribes to match-done
 * and overlay events. Exit and Suspended undo those hooks, and Resumed restores them.
 * _IsPauseLocked blocks pausing for 0.65 seconds after entry and again once a match ends. A match
 * ends either through the match type's done event or through the game timer. MatchFinished then
 * locks players, waits, and moves on to the round-win, heart-drop score or versus win screen.
 */
using System.Collections;

using UnityEngine;

public class GameScreen : BaseScreen
{
	public delegate void MatchBeginEventHandler ();
	
	[SerializeField]
	private float _EndGameDelay = 0.5f;
	
	[SerializeField]
	private GameTimer gameTimer;

	[SerializeField]
	private GameObject pierceText;

	[SerializeField]
	private IngameGUI _InGameGUI;

	[SerializeField]
	private ModeSelect _ModeSelect;

	[SerializeField]
	private LevelSelect _LevelSelect;

	[SerializeField]
	private EndGameVisual _EndGameVisual;

	private bool _IsRoundFinished;

	private bool _IsPauseLocked = true;
	
	public static event MatchBeginEventHandler OnBeginMatch;

	public override void InitializeState()
	{
		// These handlers are not removed in Exit or Suspended, so they keep wiring defeat events
		// for players added while the screen is inactive.
		PlayerManager.PlayerAdded += PlayerManager_PlayerAdded;
		PlayerManager.PlayerRemoved += PlayerManager_PlayerRemoved;
		
		base.InitializeState();
	}
	
	public override void Enter()
	{
		if (_ModeSelect != null)
		{
			_ModeSelect.AllowResetOfScreen = true;
		}

		if (_LevelSelect != null)
		{
			_LevelSelect.AllowResetOfScreen = true;
		}

		_IsPauseLocked = true;

		if (MatchOptions.GameTimeOption != -1)
		{
			gameTimer.gameObject.SetActive (true);
		}

		if (gameTimer != null)
		{
			gameTimer.SetParent( this );
		}

		_IsRoundFinished = false;

		base.Enter();
		MatchTypeController.CurrentMatchType.OnBeginMatch();

		if( OnBeginMatch != null )
		{
			OnBeginMatch ();
		}

		StartCoroutine(PlayerManager.SetAllPlayersKinematic(false));
		SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = true;

		gameTimer.SetupLevelLabel();
		StartCoroutine(CRDelayPauseLock());

		// Added on every Enter and removed in Exit, so each visit holds one subscription.
		MatchTypeBase.OnMatchTypeDone += OnGameTypeIsDone;
		PlatformOverlayController.RegisterOverlayEvent(OverlayToggle);
	}

	private void OverlayToggle(bool isToggled)
	{
		// Opening the platform overlay acts like a pause press, except while pause is locked.
		if(isToggled && !_IsPauseLocked)
		{
			ExitStatePressed ();
		}
	}

	private IEnumerator CRDelayPauseLock()
	{
		yield return new WaitForSeconds (0.65f);
		_IsPauseLocked = false;
	}
	
	public override void Exit()
	{
		TargetFrameRateController.ResetVSyncCount();
		SaveStats();
		GameFinished();

		if (RoundWinController.HasMatchBeenWon ())
		{
			_InGameGUI.ForceHide ();
		}
		
		MatchTypeBase.OnMatchTypeDone -= OnGameTypeIsDone;
		PlatformOverlayController.UnregisterOverlayEvent(OverlayToggle);

		SingletonBase<MusicPlayer>.Instance.StopSceneAmbience();
		base.Exit();
	}

	private static void SaveStats()
	{
		AchievementsController.SaveStatAchievement(StatName.ShatteredBlockOfIce);

		if(MatchTypeController.IsCurrentMatchType(MatchType.LastManStanding))
		{
			AchievementsController.SaveStatAchievement(StatName.HeartHit);
		}
		
		if(MatchTypeController.IsCurrentMatchType(MatchType.ScoreAttack))
		{
			AchievementsController.SaveStatAchievement(StatName.PointInScoreAttack);
		}
	}
	
	private void GameFinished()
	{
		if (pierceText != null)
		{
			NGUITools.SetActive (pierceText.gameObject, false);
		}
		
		gameTimer.Stop ();
		gameTimer.Hide (true);
		SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = false;
	}
	
	public override void Suspended()
	{
		TargetFrameRateController.ResetVSyncCount();

		if (pierceText != null)
		{
			NGUITools.SetActive (pierceText.gameObject, false);
		}

		// The overlay handler is dropped while suspended so the overlay cannot trigger a second
		// pause over the pause screen; Resumed registers it again.
		Hide();
		PlatformOverlayController.UnregisterOverlayEvent(OverlayToggle);
		SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = false;
		base.Suspended();
	}
	
	public override void Resumed()
	{
		TargetFrameRateController.SetToPlatformVSync();
		SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = true;
		PlatformOverlayController.RegisterOverlayEvent(OverlayToggle);
		Show();
	}

	public override void UpdateState()
	{
		if (PlatformOverlayController.IsOverlayOn)
		{
			return;
		}
		
		IPlayerControl pressedPlayerControl;
		if (PlayerControlManager.CheckActiveControlsAndKeyboard(playerControl => playerControl.CheckPauseButton(), out pressedPlayerControl))
		{
			PlayerControlManager.CurrentPausedController = pressedPlayerControl;
			ExitStatePressed();
		}
		
		DebugKeys();
	}
	
	private void OnGameTypeIsDone()
	{
		// Coroutines cannot start on an inactive object, so a done event arriving while the screen
		// is inactive is ignored.
		if(gameObject.activeSelf)
		{
			StartCoroutine(MatchFinished(EndGameType.GameFinished));
		}
	}
	
	private void DebugKeys()
	{
	}
	
	public override void ExitStatePressed()
	{
		if( !_IsPauseLocked )
		{
			if(GameOptions.AllowPause)
			{
				// Suspends into the pause screen only when pausing is allowed, but
				// base.ExitStatePressed runs either way once the lock is off.
				stateManager.SuspendState<PauseScreen>();
			}

			base.ExitStatePressed ();
		}
	}
	
	//When a player is defeated
	public void PlayerDefeated(Player playerToRemove)
	{
		// Once one player remains, removals stop; for example, with three players, two defeats
		// leave one active, set _IsRoundFinished, and the survivor is never removed.
		if(_IsRoundFinished){ return; }
		if(PlayerManager.ActivePlayers.Count > 1)
		{
			PlayerManager.RemovePlayer (playerToRemove);
			if(PlayerManager.ActivePlayers.Count == 1)
			{
				_IsRoundFinished = true;
			}
		}
	}
	
	private IEnumerator MatchFinished(EndGameType endGameCondition = EndGameType.GameFinished)
	{
		// Locking first stops a pause press or the overlay from suspending the screen during the
		// end sequence.
		_IsPauseLocked = true;
		
		RoundWinController.MatchFinished ();

		PlayerManager.LockAllActivePlayers ();
		PlayerManager.SetAllPlayersInvulnerable ();

		MatchTypeController.CurrentMatchType.IsDone = true;
		yield return new WaitForEndOfFrame ();

		GameFinished();

		if (RoundWinController.HasMatchBeenWon())
		{
			_InGameGUI.Hide();
		}
		if (MatchOptions.HasRounds )
		{
			_InGameGUI.UpdateRoundWins();
		}
		yield return new WaitForSeconds(_EndGameDelay);
		
		if (!RoundWinController.HasMatchBeenWon ())
		{
			stateManager.ChangeState<RoundWinScreen > ();
		}
		else
		{
			if( MatchOptions.HasRounds )
			{
				// With rounds, a won match always shows the MatchFinished visual, so a timeout in
				// a rounds match is not shown as Timeout.
				endGameCondition = EndGameType.MatchFinished;
			}
			// Show returns the duration of the end visual, which is waited out before switching
			// screens.
			yield return new WaitForSeconds( _EndGameVisual.Show( endGameCondition ) );
			ChangeToWinScreeen();
		}
	}
	
	private void ChangeToWinScreeen()
	{
		if (MatchTypeController.CurrentMatchType.VersusMatchType == MatchType.HeartDrop)
		{
			stateManager.ChangeState<HeartDropScoreScreen>();
		}
		else
		{
			stateManager.ChangeState<VersusWinScreen>();
		}
	}
	
	private void PlayerManager_PlayerAdded (Player player)
	{
		if (!SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
		{
			player.PlayerDefeatedEvent += Player_PlayerDefeated;
		}
	}
	
	private void PlayerManager_PlayerRemoved (Player player)
	{
		if (!SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
		{
			player.PlayerDefeatedEvent -= Player_PlayerDefeated;
		}
	}
	
	private void Player_PlayerDefeated (Player player)
	{
		PlayerDefeated (player);
	}
	
	public void GameTimer_TimerFinished()
	{
		if (_IsRoundFinished)
		{
			return;
		}
		// Set before consulting the match type so repeated timer calls and later defeats are
		// ignored; MatchFinished starts only if OnGameTimerFinished returns true.
		_IsRoundFinished = true;
		if (MatchTypeController.CurrentMatchType.OnGameTimerFinished( stateManager ))
		{
			StartCoroutine(MatchFinished (EndGameType.Timeout));
		}
	}
	
	public override void Show()
	{
		NGUITools.SetActive (gameObject, true);
	}
	
	public override void Hide()
	{
		base.Hide();
	}
}
