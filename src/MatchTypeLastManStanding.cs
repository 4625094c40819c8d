using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every player has MatchOptions.GameLives lives; a heart hit or a hazard costs one. The round is
/// over when one player, or in team mode one team, is left. Primary score: kills (lives taken last);
/// secondary: heart hits landed. At a timeout the players left rank by lives.
/// </summary>
public class MatchTypeLastManStanding : MatchTypeBase
{
	/// <summary>
	/// Player index to the order it was defeated in this round, 1 for the first out.
	/// </summary>
	private Dictionary<int, int> _DefeatOrder = new Dictionary<int, int>();

	public override MatchType VersusMatchType
	{
		get { return MatchType.LastManStanding; }
	}

	public override PlayerGUIDisplayType IngameGUIDisplayType
	{
		get { return PlayerGUIDisplayType.Lives; }
	}

	private void OnEnable()
	{
		PlayerManager.PlayerRemoved += PlayerManager_PlayerRemoved;
	}

	private void OnDisable()
	{
		PlayerManager.PlayerRemoved -= PlayerManager_PlayerRemoved;
	}

	public override void OnLoadedMatch()
	{
		base.OnLoadedMatch();
		_DefeatOrder.Clear();
	}

	public override bool OnHeartTargetHit(Player attacker, Player victim)
	{
		if (!CanHitHeart(attacker, victim))
		{
			return false;
		}

		SecondaryScoreVariable.IncrementValue(attacker.PlayerNumber - 1, 1);

		int livesBefore = victim.Lives;
		victim.TakeDamage(victim.HeartSection.transform.position, 1, true);

		if (livesBefore > 0 && victim.Lives <= 0)
		{
			PrimaryScoreVariable.IncrementValue(attacker.PlayerNumber - 1, 1);
		}

		return true;
	}

	public override void OnPlayerHitHazard(Player player)
	{
		if (!IsPlaying)
		{
			return;
		}

		player.TakeDamage(player.GetPlayerPosition(), 1, true);
	}

	/// <summary>
	/// The game screen takes a defeated player out of the active players. A player leaving with
	/// lives left was cleared away, not defeated.
	/// </summary>
	private void PlayerManager_PlayerRemoved(Player player)
	{
		if (!IsPlaying || player.Lives > 0)
		{
			return;
		}

		_DefeatOrder[player.PlayerNumber - 1] = _DefeatOrder.Count + 1;

		if (IsOneSideLeft())
		{
			MatchTypeDone();
		}
	}

	private static bool IsOneSideLeft()
	{
		List<Player> playersLeft = PlayerManager.ActivePlayers;

		if (playersLeft.Count <= 1)
		{
			return true;
		}

		if (!PlayerSettingsContainer.IsInTeamMode)
		{
			return false;
		}

		foreach (Player player in playersLeft)
		{
			if (!PlayerSettingsContainer.AreSameTeam(player, playersLeft[0]))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Players still in rank above the defeated, by lives left; the defeated by how long they
	/// lasted.
	/// </summary>
	protected override int GetRankingValue(Player player)
	{
		if (PlayerManager.ActivePlayers.Contains(player))
		{
			return PlayerManager.MaxPlayers + player.Lives;
		}

		int defeatOrder;
		_DefeatOrder.TryGetValue(player.PlayerNumber - 1, out defeatOrder);
		return defeatOrder;
	}

	public override string GetPrimaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Kills");
	}

	public override string GetSecondaryScoreDisplayText()
	{
		return Localization.Get("RulesText_Hits");
	}

	public override string GetPrimaryDisplaySprite()
	{
		return "gui_scoreScreen_kills";
	}

	public override string GetSecondaryDisplaySprite()
	{
		return "gui_scoreScreen_hits";
	}
}
