using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Round win controller.
/// A utility class to log the rounds that are won
/// </summary>
public static class RoundWinController {
	
	/// <summary>
	/// Holds all the rounds that have been won
	/// </summary>
	private static List<VersusRoundData> _RoundData = new List<VersusRoundData>();
	private static IEnumerable<int> _MostRecentRoundWinners;
	
	private static List<Tuple<int, int>> _PlayerWins = new List<Tuple<int, int>>();
	
	/// <summary>
	/// Track the time between frames that this is called
	/// Prevents double logging of one to many times
	/// </summary>
	private static float _PreviousCallTime = float.MinValue;
	
	
	/// <summary>
	/// Matches the finished.
	/// </summary>
	public static void MatchFinished ()
	{
		// Calls within 3 seconds of real time of the previous one are ignored, so one match end is
		// logged only once. realtimeSinceStartup is unaffected by time scale.
		if (Mathf.Abs(_PreviousCallTime - Time.realtimeSinceStartup) < 3f) {
			return;
		}
		_PreviousCallTime = Time.realtimeSinceStartup;
		
		
        MatchTypeBase matchType = MatchTypeController.CurrentMatchType;
        ScoreScreenVariable primaryScore = matchType.PrimaryScoreVariable;
        ScoreScreenVariable secondaryScore = matchType.SecondaryScoreVariable;

		Dictionary<int, int> rankings = matchType.ReportRanking(); 
		
		
		// Every player ranked 1 counts as a winner, so ties record several winners. Where is lazy
		// and is evaluated again on every read of rankings.
		_MostRecentRoundWinners = rankings.Where(ranking => ranking.Value == 1).Select(ranking => ranking.Key);
		_RoundData.Add(new VersusRoundData(primaryScore, secondaryScore, _MostRecentRoundWinners));
	}
	
	public static IEnumerable<int> GetMostRecentRoundWinners ()
	{
		return _MostRecentRoundWinners;
	}
	
	public static bool HasMatchBeenWon ()
	{
		// Without rounds, any single finished match counts as won.
		if (!MatchOptions.HasRounds) {
			return true;
		}
		_PlayerWins.Clear();
		// Player indices 0 to 3 are assumed. _PlayerWins is rebuilt here, and GetRankings sorts
		// this list, so this must run first.
		for (int i = 0; i < PlayerManager.MaxPlayers; ++i) {
			IEnumerable<VersusRoundData> wonRounds = _RoundData.Where(data => data.WinnerPlayerIndices.Contains(i));
			_PlayerWins.Add(new Tuple<int, int>(i, wonRounds.Count()));
		}
		
		foreach (Tuple<int, int> playerWins in _PlayerWins) {
			// The match ends when a player's wins equal Rounds exactly, not when they exceed it.
			if (playerWins.Item2 == MatchOptions.Rounds) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Reset this instance.  Clears out the rounds
	/// </summary>
	public static void Reset ()
	{
		// Only round data is cleared; _PlayerWins and the most recent winners keep their last
		// values until HasMatchBeenWon runs again.
		_RoundData.Clear();
	}
	
	/// <summary>
	/// Gets the rounds won.
	/// </summary>
	/// <returns>
	/// The rounds won.
	/// </returns>
	/// <param name='playerIndex'>
	/// Player index.
	/// </param>
	public static int GetRoundsWon (int playerIndex)
	{
		IEnumerable<VersusRoundData> wonRounds = _RoundData.Where(data => data.WinnerPlayerIndices.Contains(playerIndex));
		return wonRounds.Count();
	}

    public static int GetCurrentRounds()
    {
        return _RoundData.Count;
    }
	
	/// <summary>
	/// Gets the primary score.
	/// </summary>
	/// <returns>
	/// The primary score.
	/// </returns>
	/// <param name='playerIndex'>
	/// Player index.
	/// </param>
	public static int GetPrimaryScore (int playerIndex)
	{
		int score = 0;
		foreach (VersusRoundData roundData in _RoundData) {
			int[] scores = roundData.PrimaryScores.GetValues();
			// scores must hold an entry for playerIndex or this throws.
			score += scores[playerIndex];
		}
		return score;
	}
	
	/// <summary>
	/// Gets the secondary score.
	/// </summary>
	/// <returns>
	/// The secondary score.
	/// </returns>
	/// <param name='playerIndex'>
	/// Player index.
	/// </param>
	public static int GetSecondaryScore (int playerIndex)
	{
		int score = 0;
		foreach (VersusRoundData roundData in _RoundData) {
			int[] scores = roundData.SecondaryScores.GetValues();
			score += scores[playerIndex];
		}
		return score;
	}
	
	/// <summary>
	/// Gets the rankings, based off of rounds won, straight score, and team preference
	/// </summary>
	/// <returns>
	/// The rankings.
	/// </returns>
	public static Dictionary<int, int> GetRankings ()
	{
		// Sorted by wins, then team, then primary score, then secondary score, all descending.
		_PlayerWins.Sort(GetPlayerRankings());
		//Iterate through the list and monitor whether or not
		//the next candidate is a tie.  If not then simply
		//increment the ranking by one
		Dictionary<int, int> rankings = new Dictionary<int, int>();
		int currentRanking = 1;
		Tuple<int, int> lastItem = null;
		foreach (Tuple<int, int> tuple in _PlayerWins) {
			if (lastItem != null) {
				// In team mode, neighbours on the same team share a rank. Otherwise the rank goes
				// up only when wins or primary score differ. Ranks are dense, for example wins of
				// 3, 3, 1 give ranks 1, 1, 2.
				if ((!PlayerSettingsContainer.IsInTeamMode) 
					|| (PlayerSettingsContainer.IsInTeamMode && !PlayerSettingsContainer.AreSameTeam(tuple.Item1, lastItem.Item1))) {
					if (tuple.Item2 != lastItem.Item2 || (GetPrimaryScore(tuple.Item1) != GetPrimaryScore(lastItem.Item1))) {
						currentRanking++;
					}
				}
			}
			rankings[tuple.Item1] = currentRanking;
			lastItem = tuple;
		}
		return rankings;
	}
	
	private static System.Comparison<Tuple<int, int>> GetPlayerRankings ()
	{
		return (a, b) =>
		{
			int playerA = a.Item1;
			int playerB = b.Item1;
							
			int playerAKills = GetPrimaryScore(playerA);
			int playerBKills = GetPrimaryScore(playerB);
							
			int playerAScore = GetSecondaryScore(playerA);
			int playerBScore = GetSecondaryScore(playerB);
							
							
			int wonComparison = b.Item2.CompareTo(a.Item2);
			if (wonComparison != 0) {
				return wonComparison;
			}

            // Players on the same team sort next to each other so that GetRankings can give them
            // one rank.
            if (PlayerSettingsContainer.IsInTeamMode)
            {
                TeamColor teamColorA = PlayerSettingsContainer.GetPlayerSettings(playerA)._Team;
                TeamColor teamColorB = PlayerSettingsContainer.GetPlayerSettings(playerB)._Team;

                int teamComparison = teamColorB.CompareTo(teamColorA);
                if (teamComparison != 0)
                {
                    return teamComparison;
                }
            }
							
			int killComparison = playerBKills.CompareTo(playerAKills);
			if (killComparison != 0) {
				return killComparison;
			}
							
			int scoreComparison = playerBScore.CompareTo(playerAScore);
			return scoreComparison;
		};
	}
}
