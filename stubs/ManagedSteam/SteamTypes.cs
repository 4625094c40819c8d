// Stand-in for ManagedSteam's SteamTypes: the ids, handles, entries and leaderboard options that the game names.
// The game names these as SteamTypes.X with only `using ManagedSteam;` (which brings in types, not namespaces),
// so the namespace also gets a global alias.
global using SteamTypes = ManagedSteam.SteamTypes;

namespace ManagedSteam.SteamTypes
{
	public struct SteamID
	{
		public SteamID(ulong id)
		{
			AsUInt64 = id;
		}

		public ulong AsUInt64 { get; private set; }

		public override string ToString()
		{
			return AsUInt64.ToString();
		}
	}

	/// <summary>Zero (the default) is no board.</summary>
	public struct LeaderboardHandle
	{
		public LeaderboardHandle(ulong handle)
		{
			AsUInt64 = handle;
		}

		public ulong AsUInt64 { get; private set; }
	}

	public struct LeaderboardEntriesHandle
	{
		public LeaderboardEntriesHandle(ulong handle)
		{
			AsUInt64 = handle;
		}

		public ulong AsUInt64 { get; private set; }
	}

	public struct LeaderboardEntry
	{
		public LeaderboardEntry(SteamID user, int rank, int score)
		{
			User = user;
			Rank = rank;
			Score = score;
		}

		public SteamID User { get; private set; }

		/// <summary>From 1 for the best score.</summary>
		public int Rank { get; private set; }

		public int Score { get; private set; }
	}

	public enum LeaderboardDataRequest
	{
		GlobalLeaderboardData,
		GlobalLeaderboardDataAroundUser,
		FriendsLeaderboardData
	}

	public enum LeaderboardSortMethod
	{
		AscendingOrder
	}

	public enum LeaderboardDisplayType
	{
		NumericValueMilliseconds
	}

	public enum LeaderboardUploadScoreMethod
	{
		KeepBest
	}
}
