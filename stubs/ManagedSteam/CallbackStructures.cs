// Stand-in for ManagedSteam's CallbackStructures: what Steam's callbacks carry to the game.
// The game names these as CallbackStructures.X with only `using ManagedSteam;` (which brings in types, not
// namespaces) and also has `using ManagedSteam.CallbackStructures;`, so the namespace also gets a global alias.
global using CallbackStructures = ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;

namespace ManagedSteam.CallbackStructures
{
	public struct GameOverlayActivated
	{
		public GameOverlayActivated(bool active)
		{
			Active = active;
		}

		public bool Active { get; private set; }
	}

	public struct LeaderboardFindResult
	{
		public LeaderboardFindResult(LeaderboardHandle leaderboard)
		{
			Leaderboard = leaderboard;
		}

		public LeaderboardHandle Leaderboard { get; private set; }
	}

	public struct LeaderboardScoresDownloaded
	{
		public LeaderboardScoresDownloaded(LeaderboardEntriesHandle entries, int entryCount)
		{
			Entries = entries;
			EntryCount = entryCount;
		}

		public LeaderboardEntriesHandle Entries { get; private set; }

		public int EntryCount { get; private set; }
	}
}
