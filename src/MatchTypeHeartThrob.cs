using UnityEngine;

/// <summary>
/// Points come over time: to whoever carries the level's gauntlet, or holds a capture zone, every
/// tick (the gauntlet and the zones award them). Hitting the carrier's heart takes the gauntlet.
/// The first to MatchOptions.ScoreToWin wins the round, or the highest score when the time runs
/// out. Primary score: points; secondary: captures (counted by the gauntlet and the zones).
/// </summary>
public class MatchTypeHeartThrob : MatchTypeBase
{
	private HeartThrobGauntlet _Gauntlet;
	private KingOfTheHillCaptureZone[] _CaptureZones = new KingOfTheHillCaptureZone[0];

	public override MatchType VersusMatchType
	{
		get { return MatchType.HeartThrob; }
	}

	public override PlayerGUIDisplayType IngameGUIDisplayType
	{
		get { return PlayerGUIDisplayType.Score; }
	}

	/// <summary>
	/// The gauntlet was picked up once and never taken from its carrier.
	/// </summary>
	public bool HadOnlyOneCapture
	{
		get { return _Gauntlet != null && _Gauntlet.IsOnlyCapture; }
	}

	/// <summary>
	/// The level is loaded: its gauntlet and zones start the round free and scoring again; the
	/// gauntlet is kept in the camera's view until someone takes it.
	/// </summary>
	public override void OnLoadedMatch()
	{
		base.OnLoadedMatch();

		_Gauntlet = FindObjectOfType<HeartThrobGauntlet>();
		_CaptureZones = FindObjectsOfType<KingOfTheHillCaptureZone>();

		if (_Gauntlet != null)
		{
			_Gauntlet.Finished = false;
			_Gauntlet.AddAsPointOfInterest();
		}

		foreach (KingOfTheHillCaptureZone captureZone in _CaptureZones)
		{
			captureZone.Reset();
			captureZone.IsFinished = false;
		}
	}

	/// <summary>
	/// The zones tick only when told to, once a frame during play; the scores are read from the
	/// players after the ticks.
	/// </summary>
	private void Update()
	{
		if (!IsPlaying)
		{
			return;
		}

		foreach (KingOfTheHillCaptureZone captureZone in _CaptureZones)
		{
			captureZone.UpdateCaptureZone();
		}

		UpdateScores();

		foreach (Player player in PlayerManager.ActiveAndDefeatedPlayers)
		{
			if (player.Score >= MatchOptions.ScoreToWin)
			{
				MatchTypeDone();
				return;
			}
		}
	}

	/// <summary>
	/// A player whose score went up since the last frame (a tick of the gauntlet or a zone it holds)
	/// shows a "+1" rising from its heart.
	/// </summary>
	private void UpdateScores()
	{
		foreach (Player player in PlayerManager.ActiveAndDefeatedPlayers)
		{
			if (player.Score > PrimaryScoreVariable.GetValue(player.PlayerNumber - 1))
			{
				player.SpawnPointObject(player);
			}
			PrimaryScoreVariable.SetValue(player.PlayerNumber - 1, player.Score);
		}
	}

	/// <summary>
	/// A hit on the carrier's heart hands the gauntlet to the attacker; other hearts don't count.
	/// </summary>
	public override bool OnHeartTargetHit(Player attacker, Player victim)
	{
		if (!CanHitHeart(attacker, victim))
		{
			return false;
		}

		_Gauntlet.SetLeader(attacker);
		return true;
	}

	protected override bool CanHitHeart(Player attacker, Player victim)
	{
		return base.CanHitHeart(attacker, victim) && _Gauntlet != null && _Gauntlet.GetLeader() == victim;
	}

	protected override void EndScoring()
	{
		UpdateScores();

		if (_Gauntlet != null)
		{
			_Gauntlet.Finished = true;
		}

		foreach (KingOfTheHillCaptureZone captureZone in _CaptureZones)
		{
			captureZone.IsFinished = true;
		}
	}

	protected override int GetRankingValue(Player player)
	{
		return player.Score;
	}

	public override string GetPrimaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Points");
	}

	public override string GetSecondaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Captures");
	}

	public override string GetPrimaryDisplaySprite()
	{
		return "gui_scoreScreen_points";
	}

	public override string GetSecondaryDisplaySprite()
	{
		return "gui_scoreScreen_captures";
	}
}
