// Stand-in for ManagedSteam's Steam interface: the local user, friends (overlay, names, the ids in STEAM_FRIENDS) and stats (leaderboards).
using System;
using System.Linq;

namespace ManagedSteam
{
	public class Steam
	{
		public Steam()
		{
			string id = Environment.GetEnvironmentVariable("STEAM_USER_ID");
			string name = Environment.GetEnvironmentVariable("STEAM_USER_NAME");
			User = new User(new SteamTypes.SteamID(string.IsNullOrEmpty(id) ? 76561197960265729UL : ulong.Parse(id)),
			                string.IsNullOrEmpty(name) ? "Player" : name);
			string friends = Environment.GetEnvironmentVariable("STEAM_FRIENDS") ?? "";
			Friends = new Friends(User, friends.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(ulong.Parse));
			Stats = new Stats(User, Friends);
		}

		public User User { get; private set; }

		public Friends Friends { get; private set; }

		public Stats Stats { get; private set; }
	}
}
