/// <summary>
/// Versions of the game an item or level can be played in; combinable.
/// </summary>
[System.Flags]
public enum VersionType
{
	Full = 1 << 0,
	Kiosk = 1 << 1
}
