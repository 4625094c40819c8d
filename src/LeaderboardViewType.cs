/// <summary>
/// Which scores of a level's leaderboard are shown: the entries around the player's own rank, the
/// best scores of everyone, or the scores of friends.
/// </summary>
public enum LeaderboardViewType
{
	GlobalPersonalRank,
	GlobalTop,
	Friends
}
