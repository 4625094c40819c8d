using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LeaderboardTests
	{
		[Fact]
		public void TwoUsersRunsGoOnTheLevelsBoardLowestFirstWithTheLocalUserHighlighted()
		{
			// Ann holds back a while before propelling; Bob, on the same machine, runs straight away, then opens the first
			// level's board from the level select (after the post menu's third item).
			var ann = HostRun.Start(ChallengeTests.ToFirstObstacleLevel + ChallengeTests.HoldBack + ChallengeTests.Propel + "quit\n", null,
				("STEAM_USER_ID", "1001"), ("STEAM_USER_NAME", "Ann"));
			var bob = HostRun.Start(ChallengeTests.ToFirstObstacleLevel + ChallengeTests.Propel + "1 Return\n60\n1 DownArrow\n5\n1 DownArrow\n5\n1 Return\n60\n" +
				"1 Return\n40\n1 Return\n40\n1 L\n16\nshow\n60\nshow\n1 R\n60\nshow\nquit\n", ann.DataPath, ("STEAM_USER_ID", "1002"), ("STEAM_USER_NAME", "Bob"));

			var board = File.ReadAllLines(Path.Combine(ann.DataPath, "SteamLeaderboards.txt")).Select(line => line.Split('\t')).ToArray();
			Assert.Equal(new[] { "1001", "1002" }, board.Select(entry => entry[1]));
			Assert.All(board, entry => Assert.Equal("Challenge_Obstacle_Easy_1", entry[0]));
			int annScore = int.Parse(board[0][2]), bobScore = int.Parse(board[1][2]);
			Assert.True(annScore > bobScore + 500);

			// While the board is asked for, the loading graphic shows; then the rows, ranked by time, Bob's highlighted.
			var loading = ChallengeTests.Shown(bob.Output, 0);
			Assert.Contains("Loading", loading);
			Assert.DoesNotContain("Ann", loading);
			var shown = ChallengeTests.Shown(bob.Output, 1);
			Assert.DoesNotContain("Loading", shown);
			var rows = shown.SkipWhile(label => label != "Obstacle Easy 2").Skip(1).ToArray();
			Assert.Equal(new[] { "1 *", "Bob *", Format(bobScore) + " *", "2", "Ann", Format(annScore) }, rows);
			Assert.Equal(new[] { "Friends", "My scores *", "Top" }, shown.SkipWhile(label => label != "Friends").Take(3));

			// Left from my scores goes to the friends' board.
			Assert.Equal(new[] { "Friends *", "My scores", "Top" }, ChallengeTests.Shown(bob.Output, 2).SkipWhile(label => label != "Friends *").Take(3));
		}

		private static string Format(int milliseconds)
		{
			return StringFormatter.FormatGameTime(milliseconds * 0.001f);
		}

		[Fact]
		public void MyScoresAreTheRanksAroundTheLocalUsersAndTopTheFirstTen()
		{
			string folder = HostRun.NewDataFolder();
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
			ulong me = SteamUser.GetThisUserID();
			// Twelve users a second apart; the local user is eighth.
			File.WriteAllLines(Path.Combine(folder, "SteamLeaderboards.txt"),
				Enumerable.Range(1, 12).Select(i => "Board\t" + (i == 8 ? me : (ulong)i) + "\t" + i * 1000 + "\tUser" + i));
			new GameObject("Leaderboard").AddComponent<SteamLeaderboard>();
			ChallengeLevelManager.CurrentLevelInformation = new ChallengeLevelStoredData { systemName = "Board" };

			Assert.Equal(Enumerable.Range(4, 9), Ranks(LeaderboardViewType.GlobalPersonalRank));
			Assert.Equal(Enumerable.Range(1, 10), Ranks(LeaderboardViewType.GlobalTop));
			Assert.Equal(1f, Leaderboard.Highscores[0].LevelTime);
		}

		private static int[] Ranks(LeaderboardViewType view)
		{
			bool received = false;
			Leaderboard.RegisterHighscoreRecievedAction(() => received = true);
			Leaderboard.GetLeaderboardData(view);
			for (int frame = 0; frame < 10 && !received; frame++)
			{
				Engine.RunFrame();
			}
			return Leaderboard.Highscores.Select(score => score.Ranking).ToArray();
		}
	}
}
