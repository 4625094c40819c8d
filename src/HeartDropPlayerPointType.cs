/// <summary>
/// The two sides of a heart drop match. The values are one-based: value minus 1 is the side's index
/// in the rankings and scores (gamepad 0, narwhals 1).
/// </summary>
public enum HeartDropPlayerPointType
{
	/// <summary>The player who drops the hearts; scores when a heart runs out.</summary>
	Gamepad = 1,
	/// <summary>The narwhals; score when they catch a heart.</summary>
	Narwhal = 2
}
