/// <summary>
/// The game's view of its platform user, for the menus and leaderboards; on this build the
/// platform is Steam.
/// </summary>
public static class StarwhalUser
{
	/// <summary>
	/// The name of the user with this id.
	/// </summary>
	public static string GetUsername(ulong userID)
	{
		return SteamUser.GetUserNickname(new SteamTypes.SteamID(userID));
	}

	public static bool IsOnline()
	{
		return SteamUser.IsOnline();
	}
}
