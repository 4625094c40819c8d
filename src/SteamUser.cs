using ManagedSteam;

/// <summary>
/// The Steam user playing: who it is, its name and whether Steam is there.
/// </summary>
public static class SteamUser
{
	/// <summary>
	/// The local Steam user, or null without Steam.
	/// </summary>
	public static IUser GetThisUser()
	{
		if (Steamworks.SteamInterface == null)
		{
			return null;
		}
		return Steamworks.SteamInterface.User;
	}

	/// <summary>
	/// The local user's Steam id as a number, 0 without Steam.
	/// </summary>
	public static ulong GetThisUserID()
	{
		IUser user = GetThisUser();
		if (user == null)
		{
			return 0;
		}
		return user.GetSteamID().AsUInt64;
	}

	/// <summary>
	/// The Steam name of the user with this id.
	/// </summary>
	public static string GetUserNickname(SteamTypes.SteamID userID)
	{
		return Steamworks.SteamInterface.Friends.GetFriendPersonaName(userID);
	}

	/// <summary>
	/// True while Steam is running for the game.
	/// </summary>
	public static bool IsOnline()
	{
		return Steamworks.SteamInterface != null;
	}
}
