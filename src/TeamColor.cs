/// <summary>
/// The teams of team play, each named after its colour.
/// </summary>
public enum TeamColor
{
	Red,
	Blue,
	Green,
	Yellow
}
