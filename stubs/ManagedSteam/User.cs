// Stand-in for ManagedSteam's user interface: the one local user, whose id and name come from STEAM_USER_ID and STEAM_USER_NAME.
namespace ManagedSteam
{
	public class User : IUser
	{
		private readonly SteamTypes.SteamID id;

		public User(SteamTypes.SteamID id, string name)
		{
			this.id = id;
			Name = name;
		}

		internal string Name { get; private set; }

		public SteamTypes.SteamID GetSteamID()
		{
			return id;
		}
	}
}
