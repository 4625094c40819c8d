// Stand-in for ManagedSteam's friends interface: the overlay event, raised only by the host, user names, and the local user's friends.
using System;
using System.Collections.Generic;
using ManagedSteam.CallbackStructures;

namespace ManagedSteam
{
	public class Friends
	{
		private readonly User user;
		private readonly HashSet<ulong> friendIDs;

		public Friends(User user, IEnumerable<ulong> friendIDs)
		{
			this.user = user;
			this.friendIDs = new HashSet<ulong>(friendIDs);
		}

		/// <summary>Whether the user with this id is among the local user's friends (the ids that STEAM_FRIENDS lists).</summary>
		internal bool IsFriend(ulong id)
		{
			return friendIDs.Contains(id);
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
