using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two sides: the gamepad player drops hearts, the narwhals catch them. A heart that runs out scores
/// for the gamepad side, a caught one for the narwhals (the scene's HeartDropScoreController keeps
/// the points). The first side to reach its maximum score wins the round, or the side ahead when the
/// time runs out. Ranks and scores are kept by side index: gamepad 0, narwhals 1. Primary score:
/// points; secondary: hearts scored.
/// </summary>
public class MatchTypeHeartDrop : MatchTypeBase
{
	/// <summary>
	/// The score each side plays to.
	/// </summary>
	[SerializeField]
	private HeartDropScoreValues[] _MaxScores = new HeartDropScoreValues[]
	{
		new HeartDropScoreValues { PlayerPointType = HeartDropPlayerPointType.Gamepad, _Score = 10 },
		new HeartDropScoreValues { PlayerPointType = HeartDropPlayerPointType.Narwhal, _Score = 10 }
	};

	private HeartDropScoreController _ScoreController;

	/// <summary>
	/// Hearts are dropped from the start of play until the round is decided.
	/// </summary>
	public bool IsRoundPlaying
	{
		get { return IsPlaying; }
	}

	public override MatchType VersusMatchType
	{
		get { return MatchType.HeartDrop; }
	}

	public override PlayerGUIDisplayType IngameGUIDisplayType
	{
		get { return PlayerGUIDisplayType.HeartDrop; }
	}

	/// <summary>
	/// The maximum scores are set as soon as heart drop is chosen, since the in-game GUI shows them
	/// before the round is loaded.
	/// </summary>
	private void Awake()
	{
		HeartDropScoreController.SetupMaxScores(new Tuple<int, int>(GetMaxScore(HeartDropPlayerPointType.Gamepad), GetMaxScore(HeartDropPlayerPointType.Narwhal)));
	}

	private int GetMaxScore(HeartDropPlayerPointType playerPointType)
	{
		foreach (HeartDropScoreValues scoreValues in _MaxScores)
		{
			if (scoreValues.PlayerPointType == playerPointType)
			{
				return scoreValues._Score;
			}
		}

		return 0;
	}

	public override void OnLoadedMatch()
	{
		base.OnLoadedMatch();

		HeartDropScoreController scoreController = FindObjectOfType<HeartDropScoreController>();
		if (scoreController != _ScoreController)
		{
			if (_ScoreController != null)
			{
				_ScoreController.ScoreChanged -= ScoreController_ScoreChanged;
			}

			_ScoreController = scoreController;
			_ScoreController.ScoreChanged += ScoreController_ScoreChanged;
		}

		_ScoreController.Reset();
	}

	private void ScoreController_ScoreChanged(HeartDropPlayerPointType playerPointType, int points)
	{
		if (!IsPlaying)
		{
			return;
		}

		int sideIndex = (int)playerPointType - 1;
		PrimaryScoreVariable.SetValue(sideIndex, points);
		SecondaryScoreVariable.IncrementValue(sideIndex, 1);

		if (_ScoreController.IsFinalScore(playerPointType))
		{
			MatchTypeDone();
		}
	}

	/// <summary>
	/// The side with more points ranks 1 and the other 2; level sides both rank 1.
	/// </summary>
	public override Dictionary<int, int> ReportRanking()
	{
		int gamepadPoints = PrimaryScoreVariable.GetValue((int)HeartDropPlayerPointType.Gamepad - 1);
		int narwhalPoints = PrimaryScoreVariable.GetValue((int)HeartDropPlayerPointType.Narwhal - 1);

		Dictionary<int, int> rankings = new Dictionary<int, int>();
		rankings[(int)HeartDropPlayerPointType.Gamepad - 1] = gamepadPoints >= narwhalPoints ? 1 : 2;
		rankings[(int)HeartDropPlayerPointType.Narwhal - 1] = narwhalPoints >= gamepadPoints ? 1 : 2;
		return rankings;
	}

	/// <summary>
	/// Not used: heart drop ranks its two sides, not the players (ReportRanking).
	/// </summary>
	protected override int GetRankingValue(Player player)
	{
		return 0;
	}

	public override string GetPrimaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Points");
	}

	public override string GetSecondaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Hearts");
	}

	public override string GetPrimaryDisplaySprite()
	{
		return "gui_scoreScreen_points";
	}

	public override string GetSecondaryDisplaySprite()
	{
		return "gui_scoreScreen_hearts";
	}
}
