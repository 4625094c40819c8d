// Stand-in for ManagedSteam's interfaces of the user and of stats, through which the game reaches them.
using System;

namespace ManagedSteam
{
	public interface IUser
	{
		SteamTypes.SteamID GetSteamID();
	}

	public interface IStats
	{
		event Action<CallbackStructures.LeaderboardFindResult, bool> LeaderboardFindResult;
		event Action<CallbackStructures.LeaderboardScoresDownloaded, bool> LeaderboardScoresDownloaded;
		void FindOrCreateLeaderboard(string name, SteamTypes.LeaderboardSortMethod sortMethod, SteamTypes.LeaderboardDisplayType displayType);
		void DownloadLeaderboardEntries(SteamTypes.LeaderboardHandle handle, SteamTypes.LeaderboardDataRequest request, int start, int end);
		bool GetDownloadedLeaderboardEntry(SteamTypes.LeaderboardEntriesHandle handle, int index, out SteamTypes.LeaderboardEntry entry, int[] details);
		void UploadLeaderboardScore(SteamTypes.LeaderboardHandle handle, SteamTypes.LeaderboardUploadScoreMethod method, int score, int[] details);
	}
}
