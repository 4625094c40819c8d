/// <summary>
/// Difficulty of a challenge level, as stored in the level list.
/// </summary>
public enum ChallengeLevelDifficulty
{
	Easy,
	Medium,
	Hard
}
