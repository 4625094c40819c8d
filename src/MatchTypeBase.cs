using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The rules of one versus match type: what a heart hit, a hazard hit and the end of the time do,
/// when the match type is done, how the players rank and which two scores the score screens show.
/// MatchTypeController keeps one of each and says which is current. Players are ranked and scored
/// by index, PlayerNumber - 1.
/// </summary>
public abstract class MatchTypeBase : MonoBehaviour
{
	public delegate void MatchTypeDoneEventHandler();

	/// <summary>
	/// Raised once when the current match type's win condition is met during play.
	/// </summary>
	public static event MatchTypeDoneEventHandler OnMatchTypeDone;

	private ScoreScreenVariable _PrimaryScoreVariable = new ScoreScreenVariable();
	private ScoreScreenVariable _SecondaryScoreVariable = new ScoreScreenVariable();

	private bool _HasBegun;

	/// <summary>
	/// Set once the round is decided; nothing scores after that.
	/// </summary>
	public bool IsDone { get; set; }

	public abstract MatchType VersusMatchType { get; }

	public abstract PlayerGUIDisplayType IngameGUIDisplayType { get; }

	/// <summary>
	/// This round's primary score of each player index.
	/// </summary>
	public ScoreScreenVariable PrimaryScoreVariable
	{
		get { return _PrimaryScoreVariable; }
	}

	/// <summary>
	/// This round's secondary score of each player index.
	/// </summary>
	public ScoreScreenVariable SecondaryScoreVariable
	{
		get { return _SecondaryScoreVariable; }
	}

	/// <summary>
	/// From the start of play (after the countdown) until the round is decided.
	/// </summary>
	protected bool IsPlaying
	{
		get { return _HasBegun && !IsDone; }
	}

	/// <summary>
	/// A round is set up (players spawning, countdown ahead). The scores start anew; the finished
	/// round's variables stay with RoundWinController.
	/// </summary>
	public virtual void OnLoadedMatch()
	{
		_PrimaryScoreVariable = new ScoreScreenVariable();
		_SecondaryScoreVariable = new ScoreScreenVariable();
		_HasBegun = false;
		IsDone = false;
	}

	/// <summary>
	/// The countdown is over and play starts.
	/// </summary>
	public virtual void OnBeginMatch()
	{
		_HasBegun = true;
	}

	/// <summary>
	/// The match is left or started over before it was decided: nothing counts any more.
	/// </summary>
	public void Reset()
	{
		_HasBegun = false;
	}

	/// <summary>
	/// The time limit ran out. True when that ends the round; the players are then ranked as they
	/// stand.
	/// </summary>
	public virtual bool OnGameTimerFinished(BaseStateManager stateManager)
	{
		EndScoring();
		return true;
	}

	/// <summary>
	/// A spear reached a heart: true when the hit counts, which slows time down.
	/// </summary>
	public virtual bool OnHeartSlowDown(Player attacker, Player heartOwner)
	{
		return CanHitHeart(attacker, heartOwner);
	}

	/// <summary>
	/// A spear hit a heart target: true when the hit counted.
	/// </summary>
	public virtual bool OnHeartTargetHit(Player attacker, Player victim)
	{
		return false;
	}

	/// <summary>
	/// A hazard hit the player (outside challenge mode); the player turns invulnerable afterwards.
	/// </summary>
	public virtual void OnPlayerHitHazard(Player player)
	{
	}

	/// <summary>
	/// Adds to the secondary score of a player, found by its one-based PlayerNumber.
	/// </summary>
	public void IncrementSecondaryScoreVariable(int playerNumber, int amount)
	{
		_SecondaryScoreVariable.IncrementValue(playerNumber - 1, amount);
	}

	/// <summary>
	/// The rank of each player index in play, 1 for the best. Equal values share a rank and ranks
	/// don't skip (values 5, 5, 2 give ranks 1, 1, 2); in team mode teammates share their team's
	/// best value.
	/// </summary>
	public virtual Dictionary<int, int> ReportRanking()
	{
		Dictionary<int, int> values = new Dictionary<int, int>();
		foreach (Player player in PlayerManager.ActiveAndDefeatedPlayers)
		{
			int value;
			if (PlayerSettingsContainer.IsInTeamMode)
			{
				value = PlayerSettingsContainer.GetTeamMates(player).Max(teamMate => GetRankingValue(teamMate));
			}
			else
			{
				value = GetRankingValue(player);
			}
			values[player.PlayerNumber - 1] = value;
		}

		List<int> orderedValues = values.Values.Distinct().OrderByDescending(value => value).ToList();

		return values.ToDictionary(pair => pair.Key, pair => orderedValues.IndexOf(pair.Value) + 1);
	}

	public abstract string GetPrimaryScoreDisplayText();

	public abstract string GetSecondaryScoreDisplayText();

	public abstract string GetPrimaryDisplaySprite();

	public abstract string GetSecondaryDisplaySprite();

	/// <summary>
	/// Higher is better.
	/// </summary>
	protected abstract int GetRankingValue(Player player);

	/// <summary>
	/// A heart hit counts while playing, from a player still in the match, on another player who is
	/// not invulnerable and, in team mode, on the other team.
	/// </summary>
	protected virtual bool CanHitHeart(Player attacker, Player victim)
	{
		if (!IsPlaying || attacker == null || victim == null || attacker == victim)
		{
			return false;
		}

		if (attacker.IsDefeated || victim.IsInvulnerable)
		{
			return false;
		}

		if (PlayerSettingsContainer.IsInTeamMode && PlayerSettingsContainer.AreSameTeam(attacker, victim))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The win condition is met: the round is decided and the game screen is told.
	/// </summary>
	protected void MatchTypeDone()
	{
		if (IsDone)
		{
			return;
		}

		IsDone = true;
		EndScoring();

		if (OnMatchTypeDone != null)
		{
			OnMatchTypeDone();
		}
	}

	/// <summary>
	/// The round ends; what scores over time stops here.
	/// </summary>
	protected virtual void EndScoring()
	{
	}
}
