using UnityEngine;

/// <summary>
/// The players of the match. For now it holds the slot count and the lock that the platform
/// overlay asks for; the players themselves come in with the match.
/// </summary>
public static class PlayerManager
{
	/// <summary>
	/// Player slots in player select and in a match.
	/// </summary>
	public const int MaxPlayers = 4;

	/// <summary>
	/// Locks or frees the controls of every active player, e.g. while a platform overlay is open.
	/// </summary>
	public static void SetActivePlayerLockStatus(bool isLocked)
	{
	}
}
