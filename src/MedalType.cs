/// <summary>
/// Medal earned for a challenge time, from none up to platinum.
/// </summary>
public enum MedalType
{
	none,
	bronze,
	silver,
	gold,
	platinum
}
