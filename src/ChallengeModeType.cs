/// <summary>
/// The two kinds of challenge: reach the finish line past the obstacles, or hit every target.
/// </summary>
public enum ChallengeModeType
{
	Obstacle,
	Target
}
