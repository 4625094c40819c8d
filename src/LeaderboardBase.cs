using UnityEngine;

/// <summary>
/// A platform's leaderboard service, reached through the static Leaderboard. It is a component so
/// that it can wait for the platform's answers in coroutines; on waking it hands itself to
/// Leaderboard, which initializes it. Times are in seconds; each level's board is named after the
/// level's system name.
/// </summary>
public abstract class LeaderboardBase : MonoBehaviour
{
	/// <summary>
	/// The id of the local user on the platform, set by Initialize.
	/// </summary>
	protected ulong myUserID;

	protected virtual void Awake()
	{
		Leaderboard.Initialize(this);
	}

	public abstract void Initialize();

	/// <summary>
	/// Asks for the best scores of the level; the result goes to Leaderboard.SetHighScoreData.
	/// </summary>
	public abstract void GetGlobalTop(string levelSystemName);

	/// <summary>
	/// Asks for the scores around the local user's rank; the result goes to
	/// Leaderboard.SetHighScoreData.
	/// </summary>
	public abstract void GetGlobalPersonalRank(string levelSystemName);

	/// <summary>
	/// Asks for the scores of the local user's friends; the result goes to
	/// Leaderboard.SetHighScoreData.
	/// </summary>
	public abstract void GetFriendsRank(string levelSystemName);

	public abstract void SaveScore(HighScoreData myData);

	/// <summary>
	/// Saves a time in seconds on the current level's board.
	/// </summary>
	public abstract void SaveScore(float scoreToSave);

	/// <summary>
	/// The name under which a user's ghost of the level is kept; the local user when no id is
	/// given.
	/// </summary>
	public abstract string GetGhostNameHash(string levelSystemName, ulong? userID = null);

	/// <summary>
	/// Picks a friend whose ghost to race on the level. A platform without friends' ghosts does
	/// nothing.
	/// </summary>
	public virtual void ChooseFriendID(string lvlSystemName)
	{
	}

	/// <summary>
	/// Picks a rival whose ghost to race on the level. A platform without rivals' ghosts does
	/// nothing.
	/// </summary>
	public virtual void ChooseRivalID(string lvlSystemName)
	{
	}

	/// <summary>
	/// Asks for the part of the level's board that the view shows.
	/// </summary>
	public void GetLeaderboardData(string lvlSystemName, LeaderboardViewType viewType)
	{
		switch (viewType)
		{
		case LeaderboardViewType.GlobalPersonalRank:
			GetGlobalPersonalRank(lvlSystemName);
			break;
		case LeaderboardViewType.GlobalTop:
			GetGlobalTop(lvlSystemName);
			break;
		case LeaderboardViewType.Friends:
			GetFriendsRank(lvlSystemName);
			break;
		}
	}
}
