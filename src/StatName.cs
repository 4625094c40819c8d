/// <summary>
/// The stats the game counts toward achievements.
/// </summary>
public enum StatName
{
	RoundsOfVersusMode,
	ShatteredBlockOfIce,
	HeartHit,
	PointInScoreAttack,
	BronzeMedals,
	SilverMedals,
	GoldMedals,
	PlatinumMedals
}
