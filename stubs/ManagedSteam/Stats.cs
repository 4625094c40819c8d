// Stand-in for ManagedSteam's stats interface: leaderboards kept in a file under persistentDataPath, answered through callbacks
// a frame later, as Steam answers them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ManagedSteam
{
	public class Stats : IStats
	{
		private readonly User user;
		private readonly Friends friends;
		/// <summary>Leaderboard names; a board's handle is its index plus one.</summary>
		private readonly List<string> boards = new List<string>();
		/// <summary>Downloaded entries; an entries handle is its index plus one.</summary>
		private readonly List<SteamTypes.LeaderboardEntry[]> downloads = new List<SteamTypes.LeaderboardEntry[]>();

		/// <summary>Answers not yet given, with the frame in which they were asked for.</summary>
		private readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

		public Stats(User user, Friends friends)
		{
			this.user = user;
			this.friends = friends;
			UnityEngine.Engine.FrameEnded += AnswerPending;
		}

		/// <summary>Raised with the board and whether I/O failed, at the end of the frame after the one that asked.</summary>
		public event Action<CallbackStructures.LeaderboardFindResult, bool> LeaderboardFindResult;

		public event Action<CallbackStructures.LeaderboardScoresDownloaded, bool> LeaderboardScoresDownloaded;

		/// <summary>A board exists once it has a name; it is written to the file with its first score. Boards sort ascending.</summary>
		public void FindOrCreateLeaderboard(string name, SteamTypes.LeaderboardSortMethod sortMethod, SteamTypes.LeaderboardDisplayType displayType)
		{
			if (!boards.Contains(name))
			{
				boards.Add(name);
			}
			var handle = new SteamTypes.LeaderboardHandle((ulong)(boards.IndexOf(name) + 1));
			Answer(() =>
			{
				if (LeaderboardFindResult != null)
				{
					LeaderboardFindResult(new CallbackStructures.LeaderboardFindResult(handle), false);
				}
			});
		}

		/// <summary>
		/// Global: ranks start to end (ranks count from 1). Around the user: ranks from the user's rank plus start
		/// to the user's rank plus end, none if the user has no score. Friends: the scores of the user and of the
		/// user's friends, with their global ranks, the range unused.
		/// </summary>
		public void DownloadLeaderboardEntries(SteamTypes.LeaderboardHandle handle, SteamTypes.LeaderboardDataRequest request, int start, int end)
		{
			SteamTypes.LeaderboardEntry[] ranked = Ranked(boards[(int)handle.AsUInt64 - 1]);
			SteamTypes.LeaderboardEntry[] result;
			switch (request)
			{
				case SteamTypes.LeaderboardDataRequest.GlobalLeaderboardData:
					result = ranked.Where(e => e.Rank >= start && e.Rank <= end).ToArray();
					break;
				case SteamTypes.LeaderboardDataRequest.GlobalLeaderboardDataAroundUser:
					SteamTypes.LeaderboardEntry[] mine = ranked.Where(e => e.User.AsUInt64 == user.GetSteamID().AsUInt64).ToArray();
					result = mine.Length == 0
						? mine
						: ranked.Where(e => e.Rank >= mine[0].Rank + start && e.Rank <= mine[0].Rank + end).ToArray();
					break;
				default:
					result = ranked.Where(e => e.User.AsUInt64 == user.GetSteamID().AsUInt64 || friends.IsFriend(e.User.AsUInt64)).ToArray();
					break;
			}
			downloads.Add(result);
			var entries = new SteamTypes.LeaderboardEntriesHandle((ulong)downloads.Count);
			Answer(() =>
			{
				if (LeaderboardScoresDownloaded != null)
				{
					LeaderboardScoresDownloaded(new CallbackStructures.LeaderboardScoresDownloaded(entries, result.Length), false);
				}
			});
		}

		/// <summary>Details are not kept: the array passed is left as it is.</summary>
		public bool GetDownloadedLeaderboardEntry(SteamTypes.LeaderboardEntriesHandle handle, int index, out SteamTypes.LeaderboardEntry entry, int[] details)
		{
			entry = downloads[(int)handle.AsUInt64 - 1][index];
			return true;
		}

		/// <summary>KeepBest: the local user's score is stored if the user has none on the board or the new one is lower. Details are not kept.</summary>
		public void UploadLeaderboardScore(SteamTypes.LeaderboardHandle handle, SteamTypes.LeaderboardUploadScoreMethod method, int score, int[] details)
		{
			string board = boards[(int)handle.AsUInt64 - 1];
			ulong id = user.GetSteamID().AsUInt64;
			List<LeaderboardFile.Entry> all = LeaderboardFile.Load();
			LeaderboardFile.Entry old = all.FirstOrDefault(e => e.Board == board && e.User == id);
			if (old != null && old.Score <= score)
			{
				return;
			}
			// A new best goes to the end, so among equal scores the earlier one ranks first.
			all.Remove(old);
			all.Add(new LeaderboardFile.Entry { Board = board, User = id, Score = score, Name = user.Name });
			LeaderboardFile.Save(all);
		}

		private void Answer(Action callback)
		{
			pending.Add(new KeyValuePair<int, Action>(UnityEngine.Time.frameCount, callback));
		}

		/// <summary>Gives the answers asked for before the frame that has just ended, in the order asked.</summary>
		private void AnswerPending()
		{
			foreach (KeyValuePair<int, Action> answer in pending.Where(p => p.Key < UnityEngine.Time.frameCount - 1).ToList())
			{
				pending.Remove(answer);
				answer.Value();
			}
		}

		/// <summary>The board's scores, lowest first, ranked from 1; equal scores rank in the order they were stored.</summary>
		private static SteamTypes.LeaderboardEntry[] Ranked(string board)
		{
			return LeaderboardFile.Load()
				.Where(e => e.Board == board)
				.OrderBy(e => e.Score)
				.Select((e, i) => new SteamTypes.LeaderboardEntry(new SteamTypes.SteamID(e.User), i + 1, e.Score))
				.ToArray();
		}
	}
}
