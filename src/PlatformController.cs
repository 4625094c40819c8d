/// <summary>
/// Which platform the game is running on.
/// </summary>
public static class PlatformController
{
	public static CustomRuntimePlatforms GetCurrentPlatform()
	{
		return CustomRuntimePlatforms.Standalone;
	}

	/// <summary>
	/// True when the current platform is among the item's platforms.
	/// </summary>
	public static bool IsItemOnPlatform(CustomRuntimePlatforms itemPlatforms)
	{
		return (itemPlatforms & GetCurrentPlatform()) != 0;
	}
}
