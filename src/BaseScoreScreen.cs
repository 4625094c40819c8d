/*
 * Drives the end-of-round results screen as a state. Enter plays a sound and music, records stats,
 * then runs a coroutine that hides everything, locks the controls of every active or defeated
 * player, grows the overlay in, and shows the result objects, top labels and confetti. A
 * one-second timer started during that sequence sets _CanReset. Only after that does UpdateState
 * accept a continue press, which hides the screen and suspends into ScoreScreenMenu. Subclasses
 * fill the three result-object hooks and read GetRankings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseScoreScreen : BaseScreen {

	[SerializeField]
	protected GameObject _Overlay;
		
	[SerializeField]
	private GameObject[] _TopLabelsContainers;

	[SerializeField]
	private GameObject _Confetti;
	
	/// <summary>
	/// Set by the reset timer and cleared by Reset; it gates continue input in UpdateState.
	/// </summary>
	private bool _CanReset;
	private bool _IsInTransition;
	private IndependentTimer _ResetTimer;

	private void Start() {
		// The timer exists only after Start, so StartWinScreen relies on this having run before
		// Enter.
		_ResetTimer = gameObject.AddComponent<IndependentTimer>();
		_ResetTimer.TimerFinished += ResetTimerFinished;
	}

	private void ResetTimerFinished() {
		_CanReset = true;
	}

	public override void Enter() {

		SingletonBase<SFXManager>.Instance.PlaySound( "SFX_RoundOver" );
		SingletonBase<MusicPlayer>.Instance.StartPlaylist( MusicPlaylistType.SummaryScreen );
		SaveStats();
		base.Enter();

		GameWon();
	}

	private float ShowOverlay() {
		
		// Returned so the caller waits exactly as long as the scale-up tween lasts.
		float overlayTime = 0.4f;
		_Overlay.SetActive(true);

		iTween.ScaleFrom(_Overlay, iTween.Hash("scale", new Vector3(0, 0, 0), "time", overlayTime, "easetype", iTween.EaseType.linear, "ignoretimescale", true));

		return overlayTime;
	}

	private void LockPlayerControls() {
		foreach (Player player in PlayerManager.ActiveAndDefeatedPlayers) {
			player.LockControls = true;
		}
	}

	public void GameWon() {

		StartCoroutine( StartWinScreen() );
	}

	IEnumerator StartWinScreen() {
		
		HideScreen();

		yield return new WaitForSeconds( 0.4f );

		// Continue input is accepted one second after this point, through ResetTimerFinished.
		_ResetTimer.StartTimer(1f);
		
		LockPlayerControls();

		yield return new WaitForSeconds( ShowOverlay() );

		ShowResultObjects();
		SetTopLabelsState(true);
		
		SetConfettiState(true);
	}

	protected virtual void ShowResultObjects() {
	}

	protected virtual void HideResultObjects() {
	}

	protected virtual void ResetResultObjects() {
	}

	protected Dictionary<int, int> GetRankings() {

		// With rounds enabled the ranking comes from RoundWinController; otherwise it comes from
		// the current match type's report.
		if (MatchOptions.HasRounds) {
			return RoundWinController.GetRankings();
		} else {
			return MatchTypeController.CurrentMatchType.ReportRanking();
		}
	}

	public void Reset() {

		HideScreen();

		_CanReset = false;
	}

	private void HideScreen() {

		_Overlay.SetActive(false);
		
		SetTopLabelsState(false);

		SetConfettiState(false);

		HideResultObjects();
	}

	private void SetConfettiState(bool isEnabled) {

		if (_Confetti == null) {
			return;
		}

		_Confetti.SetActive(isEnabled);
	}

	private void SetTopLabelsState(bool isEnabled) {

		if (_TopLabelsContainers != null) {
			foreach (GameObject topLabel in _TopLabelsContainers) {
				topLabel.SetActive(isEnabled);
			}
		}
	}

	private void SaveStats() {

		AchievementsController.IncrementStatAchievement(StatName.RoundsOfVersusMode);
		AchievementsController.SaveStatAchievement(StatName.RoundsOfVersusMode);

		// The cast below holds because the match type was just checked to be HeartThrob.
		if (MatchTypeController.IsCurrentMatchType(MatchType.HeartThrob)){

			MatchTypeHeartThrob matchType = (MatchTypeHeartThrob)MatchTypeController.CurrentMatchType;
			if (matchType.HadOnlyOneCapture){
				AchievementsController.SetAchievement(AchievementName.MineAllMine);
			}
		}

		AchievementsController.StoreStats();
	}

	public override void Exit() {
		
		SingletonBase<WorldManager>.Instance.Reset();

		ResetResultObjects();

		base.Exit();
	}

	void FadeOutComplete() {

		Reset();
		
		// Switch to the next song for the next round
		SingletonBase<MusicPlayer>.Instance.SwitchToNextSong();
		_IsInTransition = false;
		stateManager.ChangeState <PreGameState> ();
	}


	public override void UpdateState() 
	{

		// Input is ignored until the reset timer has fired and while a platform overlay is up; any
		// one active controller can continue.
		if (_CanReset && !PlatformOverlayController.IsOverlayOn) {

			foreach (IPlayerControl controller in PlayerControlManager.ActivePlayerControls) {

				if (controller.CheckContinueButton() && !_IsInTransition) {
					Reset();
					_IsInTransition = false;
					stateManager.SuspendState<ScoreScreenMenu>();
				}	
			}
		}
		
		base.UpdateState();
	}
}
