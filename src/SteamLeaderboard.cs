using UnityEngine;
using System.Collections;
using ManagedSteam;

/**z
 * SteamLeaderboard is an implementation of the Leaderboard system on Steam.
 * 
 * Once the SteamLeaderboard is initialised, you can either start retrieving leader boards, or save to a
 * leader board. To retrieve a leader board, first find the leader board with the name of the level, and then
 * proceed to query the leader board with the query type. The result is then sent as a HighScoreData array to the
 * HighScoreTable on the level progress screen.
 */
public class SteamLeaderboard : LeaderboardBase
{
	/// <summary>
	/// These are static, so every SteamLeaderboard instance shares one Stats object, one handle and
	/// one query result; overlapping queries or saves overwrite each other's state.
	/// </summary>
	static IStats stats;
	static SteamTypes.LeaderboardHandle leaderboardHandle;
	/// <summary>
	/// Null means a download is still pending. GetHighscores clears it before each query, and the
	/// download callback sets it.
	/// </summary>
	static HighScoreData[] lastLeaderBoardQueryResult;
	static int lastLeaderBoardQueryCount;

	/** Initialises SteamLeaderboard with the stats from Steam. */
	public override void Initialize()
	{
		// If Steam did not start, stats stays null, no callbacks are registered, and
		// FindLeaderboard later only logs an error.
		if (Steamworks.SteamInterface == null)
		{
			Debug.LogError("SteamInterface startup failed!");
			return;
		}

		stats = Steamworks.SteamInterface.Stats;
		// Register the callbacks for leader boards
		stats.LeaderboardFindResult += LeaderBoardFoundCallback;
		stats.LeaderboardScoresDownloaded += LeaderBoardScoresDownloaded;

		myUserID = SteamUser.GetThisUserID();
	}

	/** Gets the top 10 scores from Steam for the specified level. */
	public override void GetGlobalTop(string levelSystemName)
	{
		// This asks for ranks 0 to 10 of the global board.
		StartCoroutine(GetHighscores(levelSystemName, SteamTypes.LeaderboardDataRequest.GlobalLeaderboardData, 0, 10));
	}

	/**
	 * Get entries around your position (4 entries above yourself and 5 entries below yourself).
	 */
	public override void GetGlobalPersonalRank(string levelSystemName)
	{
		// The range is relative to the user's own rank, from 4 above to 5 below.
		StartCoroutine(GetHighscores(levelSystemName, SteamTypes.LeaderboardDataRequest.GlobalLeaderboardDataAroundUser, -4, 5));
	}

	/** Get the scores related to friends, and then send the highscores to the HighScoreTable on the level progress screen. */
	public override void GetFriendsRank(string levelSystemName)
	{
		StartCoroutine(GetHighscores(levelSystemName, SteamTypes.LeaderboardDataRequest.FriendsLeaderboardData, 0, 10));
	}

	/// <summary>
	/// This finds the board, waits for its handle, downloads the entries, waits for the result,
	/// then tags each entry with the level name. If either callback reports an I/O failure, its
	/// wait never ends and this coroutine polls every frame indefinitely.
	/// </summary>
	IEnumerator GetHighscores(string levelSystemName, SteamTypes.LeaderboardDataRequest dataRequestType, int lowerBounds, int upperBounds)
	{
		lastLeaderBoardQueryResult = null;
		// This resets the handle to zero, which is what the wait loop below tests for.
		FindLeaderboard(levelSystemName);

		// Wait for our callback to finish answering our query
		while (WaitForLeaderboardHandle())
		{
			yield return null;
		}
		// Now we can get a callback from our leader board download request once our leader board has downloaded.
		stats.DownloadLeaderboardEntries(leaderboardHandle, dataRequestType, lowerBounds, upperBounds);

		// Wait again for our download to finish (lastLeaderBoardQueryResult is set by our callback)
		while (lastLeaderBoardQueryResult == null)
		{
			yield return null;
		}

		// Steam entries carry no level name, so it is filled in here before the result is handed
		// on.
		foreach (HighScoreData scoreEntry in lastLeaderBoardQueryResult)
		{
			scoreEntry.LvlSysName = levelSystemName;
		}

		Leaderboard.SetHighScoreData(lastLeaderBoardQueryResult);
	}

	/// <summary>
	/// True while the handle is still zero, meaning no find callback has arrived since
	/// FindLeaderboard reset it.
	/// </summary>
	static bool WaitForLeaderboardHandle()
	{
		return leaderboardHandle.AsUInt64 == 0;
	}

	static void DebugHighScoreData(string title)
	{
		Debug.Log(title);
		Debug.Log("count:" + Leaderboard.Highscores.Length);
		foreach (HighScoreData score in Leaderboard.Highscores)
		{
			Debug.Log("- (" + score.Nickname + " " + score.UserID.ToString() + "): " + score.LevelTime + " on " + score.LvlSysName);
		}
	}

	/// <summary>
	/// The board is sorted ascending, so the lowest time ranks first, and it is shown in
	/// milliseconds. This matches the seconds-times-1000 conversion in CRSaveScore.
	/// </summary>
	static void FindLeaderboard(string leaderboardName)
	{
		if (stats == null)
		{
			Debug.LogError("Stats not created");
			return;
		}

		// Get rid of any old downloaded leader boards
		leaderboardHandle = new SteamTypes.LeaderboardHandle();

		// The result comes back asynchronously through LeaderBoardFoundCallback, which sets
		// leaderboardHandle.
		stats.FindOrCreateLeaderboard(leaderboardName, SteamTypes.LeaderboardSortMethod.AscendingOrder, SteamTypes.LeaderboardDisplayType.NumericValueMilliseconds);
	}

	/** Save the score to the Steam leader boards if the user is allowed to save to leader board. */
	public override void SaveScore(HighScoreData myData)
	{
		StartCoroutine(CRSaveScore(myData));
    }


	/// <summary>
	/// Save Score using only Level Name and Time. 
	/// </summary>
	/// <param name="scoreToSave">Score to save.</param>
	public override void SaveScore(float scoreToSave)
	{
		HighScoreData myData = new HighScoreData(); ;
		myData.LvlSysName = ChallengeLevelManager.CurrentLevelInformation.systemName;
		myData.LevelTime = scoreToSave;

		// Note: This way of getting our user ID is not supported on some older machines,
		// so only set it if it's there.
		IUser user = SteamUser.GetThisUser();
		// On some machines no user object is returned, so UserID keeps its default value.
		if (user != null)
		{
			myData.UserID = user.GetSteamID().AsUInt64;
		}

		// Offline scores are dropped without a message; nothing is queued.
		if (StarwhalUser.IsOnline())
		{ 
			SaveScore(myData);
		}
	}

	/** First finds the Steam leader board with the name of the level, then submit a score to the leader board. */
	public IEnumerator CRSaveScore(HighScoreData myData)
	{
		Debug.Log("In SteamLeaderboard, starting save score for " + myData.UserID + " in level " + myData.LvlSysName + " with score " + myData.LevelTime);
		FindLeaderboard(myData.LvlSysName);
		while (WaitForLeaderboardHandle())
		{
			yield return null;
		}

		Debug.Log("Have leaderboard handle, now trying to store a score of " + myData.LevelTime.ToString());
		// The time in seconds is stored as whole milliseconds, truncated. For example, 12.3456 s
		// becomes 12345. KeepBest means Steam only replaces the score when it is better under the
		// board's ascending sort.
		stats.UploadLeaderboardScore(leaderboardHandle, SteamTypes.LeaderboardUploadScoreMethod.KeepBest, (int) (myData.LevelTime * 1000), new int[1]
		{
			0
		});
	}

	static void LeaderBoardScoresDownloaded(CallbackStructures.LeaderboardScoresDownloaded leaderBoardResult, bool ioFailure)
	{
		if (ioFailure)
		{
			Debug.LogError("Error in downloading scores");
			return;
		}

		SteamTypes.LeaderboardEntriesHandle handle = leaderBoardResult.Entries;
		// An EntryCount of zero gives an empty array rather than null, which still ends the wait
		// in GetHighscores.
		HighScoreData[] highScores = new HighScoreData[leaderBoardResult.EntryCount];
		for (int index = 0; index < leaderBoardResult.EntryCount; ++index)
		{
			SteamTypes.LeaderboardEntry leaderboardEntry = new SteamTypes.LeaderboardEntry();
			stats.GetDownloadedLeaderboardEntry(handle, index, out leaderboardEntry, null);
			HighScoreData currentScore = new HighScoreData();

			// This converts back from milliseconds to seconds. For example, 12345 becomes 12.345.
			currentScore.LevelTime = leaderboardEntry.Score * 0.001f;
			currentScore.Ranking = leaderboardEntry.Rank;
			currentScore.UserID = leaderboardEntry.User.AsUInt64;
			currentScore.Nickname = SteamUser.GetUserNickname(new SteamTypes.SteamID(currentScore.UserID));
			highScores[index] = currentScore;
		}
		lastLeaderBoardQueryResult = highScores;
	}

	static void LeaderBoardFoundCallback(CallbackStructures.LeaderboardFindResult leaderBoardResult, bool ioFailure)
	{
		if (ioFailure)
		{
			Debug.LogError("We have a problem - no leaderboard found");
			return;
		}
		leaderboardHandle = leaderBoardResult.Leaderboard;
	}

	/** Generate a string that contains both the Steam UserID and the level system name. */
	public override string GetGhostNameHash(string levelSystemName, ulong? userID = null)
	{
		if (Steamworks.SteamInterface == null)
			return string.Empty;

		// With no userID given, the current user's SteamID is used. The name is simply the level
		// name followed by the ID text.
		string user = userID == null ? SteamUser.GetThisUser().GetSteamID().ToString() :  userID.ToString();
		return levelSystemName + user;
	}
}
