/// <summary>
/// The game's achievements.
/// </summary>
public enum AchievementName
{
	ClearingTheBacklog,
	ComeAtMeBro,
	MineAllMine
}
