/// <summary>
/// The worlds that levels belong to.
/// </summary>
public static class WorldType
{
	/// <summary>
	/// Counted from one, as levels store their world category.
	/// </summary>
	public enum WorldCategories
	{
		Asteroids = 1,
		Magnus = 2,
		Spacetopus = 3,
		NeoFloptican = 4,
		Forsaken = 5
	}
}
