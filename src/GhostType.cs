/// <summary>
/// Whose run a ghost replays: the player's own best run of the level.
/// </summary>
public enum GhostType
{
	Personal
}
