// Stand-in for the Steamworks starter of ManagedSteam: the running Steam interface, here always present with one local user.
using ManagedSteam;

public static class Steamworks
{
	public static readonly Steam SteamInterface = new Steam();
}
