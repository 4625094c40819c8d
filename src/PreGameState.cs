/*
 * Prepares and starts a match. Enter sets up the GUI, the camera, the match type and the music,
 * and starts two end-of-frame coroutines. One clears and respawns the players with physics frozen,
 * then fades the screen in. When the fade finishes, an optional pre-round visual plays, and then a
 * 3-2-1 countdown runs. The countdown is driven by one IndependentTimer: each time it finishes,
 * CountDownTimer_TimerFinished moves to the next CountDownState and restarts the timer. When One
 * finishes, the game timer starts and play moves on to GameScreen.
 */
using UnityEngine;
using System.Collections;

public class PreGameState : BaseScreen
{
	
	public delegate void MatchLoadedEventHandler();
	/// <summary>
	/// Static event raised on every Enter, right after the current match type's own OnLoadedMatch
	/// hook. It is checked for null first, so it is raised only when there is a subscriber.
	/// </summary>
	public static event MatchLoadedEventHandler OnLoadedMatch;
	
	[SerializeField]
	private UILabel _CountdownLabel;
	
	[SerializeField]
	private IngameGUI _InGameGUI;

	[SerializeField]
	private PreRoundVisual _PreRoundVisual;

	public PierceText pierceText;

	
	public GameTimer gametimer;
	
	private enum CountDownState
	{
		Three,
		Two,
		One,
		Go
	}

	private IndependentTimer countDownTimer;
	
	private Vector3 _OriginalScale;
	
	private CountDownState currentCountDownState;

	/// <summary>
	/// Seconds shown for each digit. The full 3-2-1 sequence takes about 3.03 seconds before
	/// GameScreen starts.
	/// </summary>
	private float timerDelay = 1.01f;
	
	public override void InitializeState ()
	{
		// The timer is added and subscribed only in InitializeState, so one handler drives every
		// countdown this state runs.
		countDownTimer = gameObject.AddComponent<IndependentTimer>();
		countDownTimer.TimerFinished += CountDownTimer_TimerFinished;
		
		NGUITools.SetActive(_CountdownLabel.gameObject, false);
		
		pierceText.Hide();
		
		
		// Records the label's scale before any pop tween runs. Each digit restores it, so the pops
		// do not compound.
		_OriginalScale = _CountdownLabel.transform.localScale;

		_InGameGUI.Initialize();

		base.InitializeState ();
	}
	
	private void SetCountdownTransition(GameObject countdownObject)							
	{
		// Stops any earlier pop on the label, then springs it from 1.3 times its scale back to
		// that scale in 0.3 seconds, ignoring the time scale.
		iTween.Stop(countdownObject);
		iTween.ScaleFrom(countdownObject,iTween.Hash( "scale", countdownObject.transform.localScale * 1.3f,
					"time", 0.3, "easetype",iTween.EaseType.easeOutElastic,"ignoretimescale",true));
	}
	
	private void CountDownTimer_TimerFinished ()
	{
		switch(currentCountDownState)
		{
		case CountDownState.Three:
			
			SingletonBase<SFXManager>.Instance.PlaySound("SFX_2", 1);
			
			currentCountDownState = CountDownState.Two;
			countDownTimer.StartTimer(timerDelay);
			
			_CountdownLabel.text = "2";
			_CountdownLabel.transform.localScale = _OriginalScale;	
			SetCountdownTransition(_CountdownLabel.gameObject);
			
			break;
		case CountDownState.Two:
			
			SingletonBase<SFXManager>.Instance.PlaySound("SFX_1", 1);
			
			currentCountDownState = CountDownState.One;
			countDownTimer.StartTimer(timerDelay);
			
			_CountdownLabel.text = "1";
			_CountdownLabel.transform.localScale = _OriginalScale;
			SetCountdownTransition(_CountdownLabel.gameObject);
			
			break;
		case CountDownState.One:
			
			SingletonBase<SFXManager>.Instance.PlaySound("SFX_Go", 1);
			
			// Go is the last step. Its case restarts no timer, so the countdown ends here until
			// StartCountdown sets Three again.
			currentCountDownState = CountDownState.Go;
			
			NGUITools.SetActive(_CountdownLabel.gameObject,false);
			
			StartPierce();
			StartGameTimer();
			
			// The label is hidden, the pierce text shown and the game timer started before the
			// state changes, so all of them are in place when GameScreen takes over.
			stateManager.ChangeState<GameScreen>();
			
			break;
		}
	}
	
	public override void Enter ()
	{
		TargetFrameRateController.SetToPlatformVSync();
				
		PlayerSettingsContainer.ResetCostumesIfNotInDemo();

		_InGameGUI.Show();
		
		if(gametimer != null) 
			gametimer.Hide(false);

		// Clears the old camera zones before the spawn and the snap-to-destination coroutines run.
		SingletonBase<CameraController>.Instance.ClearAllCameraZones();

		base.Enter ();
		
		StartCoroutine(ClearAndSpawnPlayers());
		StartCoroutine(CRDelayedSnapToDestination());
		
		NGUITools.SetActive(_CountdownLabel.gameObject, false);
		
		MatchTypeController.CurrentMatchType.OnLoadedMatch();

		if(OnLoadedMatch != null) {
			OnLoadedMatch();
		}

		PlayMusic();
		
	}
	
	private IEnumerator ClearAndSpawnPlayers()
	{
		// Players are cleared now and spawned only at the end of the frame.
		PlayerManager.ClearPlayers();
		
		yield return new WaitForEndOfFrame();
		
		PlayerManager.Spawn();
		
		// Players stay kinematic here, so they cannot move during the countdown.
		PlayerManager.SetAllPlayersKinematic(true);

		// The countdown starts only from the fade-in callback, so it never begins while the screen
		// is still covered.
		SingletonBase<TransitionEffectScreen>.Instance.FadeIn(FadeInComplete);
	}
	
	private void PlayMusic()
	{
		SetPlaylistType(SingletonBase<LevelManager>.Instance.CurrentLevel.WorldCategory);
	}
	
	private void SetPlaylistType(int worldCategory)
	{
		// Asteroids is also the fallback for any world category not matched below.
		MusicPlaylistType playlistType = MusicPlaylistType.Asteroids;
		
		switch(worldCategory)
		{
			case (int)WorldType.WorldCategories.Asteroids: 
				playlistType = MusicPlaylistType.Asteroids;
				break;
			case (int)WorldType.WorldCategories.Magnus:
				playlistType = MusicPlaylistType.Magnus;
				break;
			case (int)WorldType.WorldCategories.Spacetopus:
				playlistType = MusicPlaylistType.Spacetopus;
				break;
			case (int)WorldType.WorldCategories.NeoFloptican:
				playlistType = MusicPlaylistType.NeoFlopicron;
				break;
			case (int)WorldType.WorldCategories.Forsaken:
				playlistType = MusicPlaylistType.Forsaken;
				break;
		}
		
		
		SingletonBase<MusicPlayer>.Instance.StartPlaylist(playlistType);
	}

	private static IEnumerator CRDelayedSnapToDestination()
	{
		yield return new WaitForEndOfFrame();
		
		SingletonBase<CameraController>.Instance.SnapToDestination();
	}
	
	public override void Exit ()
	{
	}
	
	private void FadeInComplete()
	{
		StartCoroutine(StartCountdown());
	}
	
	private IEnumerator StartCountdown() {
		
		if (MatchOptions.HasRounds) {
			// With rounds, the wait lasts as long as the pre-round visual reports from Show().
			// Without rounds, the countdown starts after one frame.
			yield return new WaitForSeconds(_PreRoundVisual.Show());
		} else {
			yield return null;
		}

		// Makes sure time runs normally when the countdown begins.
		SingletonBase<TimeController>.Instance.SetTimeScale(1);
		
		NGUITools.SetActive(_CountdownLabel.gameObject, true);
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_3", 1);
		_CountdownLabel.text = "3";
		
		SetCountdownTransition(_CountdownLabel.gameObject);
		
		currentCountDownState = CountDownState.Three;
		countDownTimer.StartTimer(timerDelay);	
	}
	
	private void StartGameTimer()
	{
		if(gametimer != null) 
			gametimer.StartTimer(true);
	}
	
	public void StartPierce()
	{
		pierceText.ShowPierceText();
	}
}
