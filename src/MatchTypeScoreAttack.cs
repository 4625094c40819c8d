using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A heart hit scores a point for the attacker (for the whole team in team mode); a hazard costs the
/// player a point. The first to MatchOptions.ScoreToWin wins the round, or the highest score when
/// the time runs out. Primary score: points; secondary: hits taken.
/// </summary>
public class MatchTypeScoreAttack : MatchTypeBase
{
	public override MatchType VersusMatchType
	{
		get { return MatchType.ScoreAttack; }
	}

	public override PlayerGUIDisplayType IngameGUIDisplayType
	{
		get { return PlayerGUIDisplayType.Score; }
	}

	public override bool OnHeartTargetHit(Player attacker, Player victim)
	{
		if (!CanHitHeart(attacker, victim))
		{
			return false;
		}

		victim.EmitHitParticles(victim.HeartSection.transform.position);
		victim.SpawnPointObject(attacker);
		victim.StartInvulnerablilityTimer();
		SecondaryScoreVariable.IncrementValue(victim.PlayerNumber - 1, 1);

		foreach (Player scorer in GetScorers(attacker))
		{
			SetScore(scorer, scorer.Score + 1);
		}

		if (attacker.Score >= MatchOptions.ScoreToWin)
		{
			MatchTypeDone();
		}

		return true;
	}

	public override void OnPlayerHitHazard(Player player)
	{
		if (!IsPlaying)
		{
			return;
		}

		SetScore(player, player.Score - 1);
	}

	private static List<Player> GetScorers(Player attacker)
	{
		if (PlayerSettingsContainer.IsInTeamMode)
		{
			return PlayerSettingsContainer.GetTeamMates(attacker);
		}

		return new List<Player> { attacker };
	}

	/// <summary>
	/// The player's score (which its GUI shows) and the round's primary score move together.
	/// </summary>
	private void SetScore(Player player, int score)
	{
		player.Score = score;
		PrimaryScoreVariable.SetValue(player.PlayerNumber - 1, player.Score);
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
		return Localization.Get("RulesText_HitsTaken");
	}

	public override string GetPrimaryDisplaySprite()
	{
		return "gui_scoreScreen_points";
	}

	public override string GetSecondaryDisplaySprite()
	{
		return "gui_scoreScreen_hitsTaken";
	}
}
