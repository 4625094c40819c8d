/// <summary>
/// The platforms the game is built for, as combinable flags so an item can name several.
/// </summary>
[System.Flags]
public enum CustomRuntimePlatforms
{
	/// <summary>
	/// The desktop build (Windows, Mac, Linux), which this build is.
	/// </summary>
	Standalone = 1 << 0,
	PS3 = 1 << 1,
	PS4 = 1 << 2,
	WiiU = 1 << 3
}
