// Stand-in for Steam's leaderboard servers: every score of every local user, in one file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ManagedSteam
{
	/// <summary>One line a score: board name, user id, score and user name, separated by tabs.</summary>
	internal static class LeaderboardFile
	{
		internal class Entry
		{
			public string Board;
			public ulong User;
			public int Score;
			public string Name;
		}

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "SteamLeaderboards.txt"); }
		}

		public static List<Entry> Load()
		{
			var entries = new List<Entry>();
			if (!File.Exists(FilePath))
			{
				return entries;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				entries.Add(new Entry { Board = parts[0], User = ulong.Parse(parts[1]), Score = int.Parse(parts[2]), Name = parts[3] });
			}
			return entries;
		}

		public static void Save(List<Entry> entries)
		{
			var lines = new List<string>();
			foreach (Entry entry in entries)
			{
				lines.Add(entry.Board + "\t" + entry.User + "\t" + entry.Score + "\t" + entry.Name);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
