/*
 * Shows the outcome of a finished challenge run. Enter hides the visuals, and a coroutine waits
 * 0.3 seconds, then scales the overlay in over 0.4 seconds and reveals the main visuals. It then
 * fills the time, medal, level name and medal-time labels and pushes medal counts to achievement
 * stats. After a further 0.5 seconds it allows the continue button, which UpdateState polls each
 * frame to move to ChallengePostScreenMenu. Exit resets the challenge game. The run is compared
 * with the stored best before that best may be replaced, so the difference label reflects the
 * previous record.
 */
using UnityEngine;
using System.Collections;

public class ChallengeResultsScreen : BaseScreen
{
	[SerializeField]
	private UILabel _MainTimeLabel;

	[SerializeField]
	private ChallengeBannerMedal _MedalEarned;

	[SerializeField]
	private UILabel _LevelNameLabel;

	[SerializeField]
	private UILabel _TimeDifferenceLabel;

	[SerializeField]
	private UILabel _BestTimeLabel;

	[SerializeField]
	private ChallengeMedal _BestMedal;

	[SerializeField]
	private LevelMedalTimes _LevelTimes;

	[SerializeField]
	private GhostPlayerManager _ghostPlayerManager;

	[SerializeField]
	private GameObject _MainVisuals;
	
	[SerializeField]
	private GameObject _Overlay;

	private bool _AllowContinueButtonPress = false;
	
	public override void Enter()
	{
		base.Enter();
		// Cleared on every entry so the continue button stays disabled until the reveal and its
		// delay have finished.
		_AllowContinueButtonPress = false;
		StartCoroutine(StartResultScreen());
	}
	
	private IEnumerator StartResultScreen()
	{
		_MainVisuals.SetActive (false);
		_Overlay.SetActive (false);
		yield return new WaitForSeconds (0.3f);

		float showTime = ShowOverlay ();
		yield return new WaitForSeconds (showTime);
		_MainVisuals.SetActive (true);

		SetupTimes();
		SetupLevelLabel();
		SetupLevelMedalTimes();
		HandleAchievements();
		StartCoroutine(DelayAllowContinueButtonPress());
	}

	private float ShowOverlay()
	{
		var showTime = 0.4f;
		_Overlay.SetActive (true);
		// ScaleFrom grows the overlay from zero to its current scale, and ignoretimescale keeps
		// the animation running even when time is scaled.
		iTween.ScaleFrom (_Overlay, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", showTime, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		return showTime;
	}
	
	public override void Exit()
	{
		SingletonBase<GameResetter>.Instance.ResetChallengeGame();
		base.Exit ();
	}
	
	private void SetupTimes()
	{
		float currentScoreInSeconds = SingletonBase<ChallengeScoreController>.Instance.GetThisRunTotalSecondsInFloat();
		// Null when the level has no stored best; ShowHighscore then shows a placeholder and the
		// difference is treated as zero.
		float? highScoreInSeconds = SingletonBase<ChallengeScoreController>.Instance.GetCurrentLevelScore();
		string currentScoreFormatted = StringFormatter.FormatGameTime(currentScoreInSeconds);

		_MainTimeLabel.text = currentScoreFormatted;

		// Must run before CheckIfHighScore, because the difference has to be measured against the
		// best as it was before this run could overwrite it.
		CalculateTimeDifference(currentScoreInSeconds, highScoreInSeconds);
		CheckIfHighScore(currentScoreInSeconds, highScoreInSeconds, _ghostPlayerManager);
		// The best time and its medal are shown as they stand after this run.
		highScoreInSeconds = SingletonBase<ChallengeScoreController>.Instance.GetCurrentLevelScore();
		SetupHighscoreMedal(highScoreInSeconds);
		ShowMedalBanner(currentScoreInSeconds);
		ShowHighscore(highScoreInSeconds);
	}

	private static void HandleAchievements()
	{
		MedalCount totalMedals = SingletonBase<ChallengeScoreController>.Instance.CountMedals();
		Debug.Log("*ChallengeResultsScreen* Total medals:" + totalMedals);

		AchievementsController.SetStat(StatName.BronzeMedals, totalMedals.Bronze);
		AchievementsController.SetStat(StatName.SilverMedals, totalMedals.Silver);
		AchievementsController.SetStat(StatName.GoldMedals, totalMedals.Gold);
		AchievementsController.SetStat(StatName.PlatinumMedals, totalMedals.Platinum);
		AchievementsController.StoreStats();
	}

	private void ShowHighscore(float? highScoreInSeconds)
	{
		string highScoreFormatted;

		if (highScoreInSeconds.HasValue)
		{
			highScoreFormatted = StringFormatter.FormatGameTime (highScoreInSeconds.Value);
		}
		else
		{
			highScoreFormatted = "--:--.---";
		}

		_BestTimeLabel.text = highScoreFormatted;
	}
	
	private void ShowMedalBanner(float currentTime)
	{
		MedalTimes timesToCompare = ChallengeLevelManager.CurrentLevelInformation.medalTimes;
		_MedalEarned.SetMedalType(timesToCompare.GetMedalType(currentTime));
	}
	
	private void SetupHighscoreMedal(float? highScore)
	{
		MedalTimes timesToCompare = ChallengeLevelManager.CurrentLevelInformation.medalTimes;
		_BestMedal.SetMedalType(timesToCompare.GetMedalType(highScore));
	}

	private void CalculateTimeDifference(float currentScoreInSeconds, float? highScoreInSeconds)
	{
		float timeDifference;

		if (highScoreInSeconds.HasValue)
		{
			// For example, a 42.5 s run against a 40 s best gives 2.5, shown as "+ " plus the
			// formatted 2.5 in red; a 38 s run gives -2, shown as "- " plus 2 in green.
			timeDifference = currentScoreInSeconds - highScoreInSeconds.Value;
		} 
		else
		{
			// With no previous best the difference is zero, so the label has no prefix and is
			// green, since zero does not count as more.
			timeDifference = 0f;
		}

		string timeDifferenceFormatted = StringFormatter.FormatGameTime(Mathf.Abs(timeDifference));

		_TimeDifferenceLabel.text = GetOffsetPrefix(timeDifference) + timeDifferenceFormatted;
		_TimeDifferenceLabel.color = GetTimeDifferenceTextColor(IsTimeDifferenceMore(timeDifference));
	}

	private Color GetTimeDifferenceTextColor(bool isTimeDifferenceMore)
	{
		return (isTimeDifferenceMore) ? Color.red : Color.green;
	}
	
	private string GetOffsetPrefix(float timeDifference)
	{
		if(timeDifference > 0.0f)
		{
			return "+ ";
		}

		if(timeDifference < 0f)
		{
			return "- ";
		}

		//zero difference count as no prefix
		return string.Empty;
	}

	private bool IsTimeDifferenceMore(float timeDifference)
	{
		return timeDifference > 0.0f;
	}
	
	private static void CheckIfHighScore(float currentScoreInSeconds, float? highScoreInSeconds, GhostPlayerManager ghostPlayerManager)
	{
		//if no high score or if time is lower that the high score, save score and time
		if(!highScoreInSeconds.HasValue || (highScoreInSeconds.HasValue && currentScoreInSeconds < highScoreInSeconds.Value))
		{
			SingletonBase<ChallengeScoreController>.Instance.StoreGhostRecord(ghostPlayerManager, currentScoreInSeconds);
			SingletonBase<ChallengeScoreController>.Instance.SetLevelScore (ChallengeLevelManager.CurrentLevelInformation.id, currentScoreInSeconds, true);
		}
		
		// Every run's time goes to the leaderboard, whether or not it beat the stored best; an
		// equal time is not stored as a new best.
		Leaderboard.SaveScore(currentScoreInSeconds);
	}
	
	private void SetupLevelLabel()
	{
		if(_LevelNameLabel == null)
		{
			return;
		}
		
		_LevelNameLabel.text = ChallengeLevelManager.GetCurrentLevelNameKey();
	}
	
	private void SetupLevelMedalTimes()
	{
		_LevelTimes.SetupTimes(ChallengeLevelManager.CurrentLevelInformation.medalTimes);
	}

	public override void UpdateState ()
	{
		// While the platform overlay is on, neither the continue check nor the base update runs.
		if (PlatformOverlayController.IsOverlayOn)
		{
			return;
		}

		CheckForContinue();
		base.UpdateState();
	}

	private IEnumerator DelayAllowContinueButtonPress()
	{
		yield return new WaitForSeconds(0.5f);
		_AllowContinueButtonPress = true;
	}
	
	private void CheckForContinue()
	{
		if (_AllowContinueButtonPress && !PlatformOverlayController.IsOverlayOn && PlayerControlManager.CheckButtonPress(button => button.CheckContinueButton()))
		{
			stateManager.ChangeState<ChallengePostScreenMenu>();
			// Cleared right after the change so later frames cannot request another transition.
			_AllowContinueButtonPress = false;
		}
	}
}
