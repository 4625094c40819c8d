/// <summary>
/// The versus match types. Flags, so that a level can name every match type it can be played in
/// (LevelMetaInformation.MatchType) and the level select can test the current one against them.
/// </summary>
[System.Flags]
public enum MatchType
{
	LastManStanding = 1,
	ScoreAttack = 2,
	HeartThrob = 4,
	HeartDrop = 8,
	UFO = 16
}
