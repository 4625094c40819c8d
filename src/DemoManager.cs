/// <summary>
/// Knows which version of the game is running and whether an item belongs to it.
/// </summary>
public static class DemoManager
{
	private static VersionType _GameVersionType = VersionType.Full;

	/// <summary>
	/// The running version; this build is the full game.
	/// </summary>
	public static VersionType GameVersionType
	{
		get { return _GameVersionType; }
	}

	/// <summary>
	/// True when the running version is among the allowed ones.
	/// </summary>
	public static bool IsItemAllowedInCurrentGameType(VersionType allowedGameVersions)
	{
		return (allowedGameVersions & _GameVersionType) != 0;
	}
}
