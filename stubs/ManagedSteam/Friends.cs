// Stand-in for ManagedSteam's friends interface: the overlay event, raised only by the host, and user names.
using System;
using ManagedSteam.CallbackStructures;

namespace ManagedSteam
{
	public class Friends
	{
		private readonly User user;

		public Friends(User user)
		{
			this.user = user;
		}

		public event Action<GameOverlayActivated> GameOverlayActivated;

		/// <summary>For the host: the overlay opens (true) or closes (false).</summary>
		public void RaiseGameOverlayActivated(bool active)
		{
			if (GameOverlayActivated != null)
			{
				GameOverlayActivated(new GameOverlayActivated(active));
			}
		}

		/// <summary>The local user's name, or the name another local user last stored with a leaderboard score ("" if none).</summary>
		public string GetFriendPersonaName(SteamTypes.SteamID id)
		{
			if (id.AsUInt64 == user.GetSteamID().AsUInt64)
			{
				return user.Name;
			}
			string name = "";
			foreach (LeaderboardFile.Entry entry in LeaderboardFile.Load())
			{
				if (entry.User == id.AsUInt64)
				{
					name = entry.Name;
				}
			}
			return name;
		}
	}
}
