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
		public void TwoUsersRunsShowOnTheLevelsBoardFastestFirstAndAFriendUnderFriends()
		{
			// Cid, a user of another machine, has a slow time on the board already. Ann holds back a while before propelling;
			// Bob, on the same machine, Ann's friend, runs straight away, then opens the first level's board from the level
			// select (after the post menu's third item) and goes right twice.
			string data = HostRun.NewDataFolder();
			File.WriteAllText(Path.Combine(data, "SteamLeaderboards.txt"), "Challenge_Obstacle_Easy_1\t1003\t60000\tCid\n");
			HostRun.Start(ChallengeTests.ToFirstObstacleLevel + ChallengeTests.HoldBack + ChallengeTests.Propel + "quit\n", data,
				("STEAM_USER_ID", "1001"), ("STEAM_USER_NAME", "Ann"));
			var bob = HostRun.Start(ChallengeTests.ToFirstObstacleLevel + ChallengeTests.Propel + "1 Return\n60\n1 DownArrow\n5\n1 DownArrow\n5\n1 Return\n60\n" +
				"1 Return\n40\n1 Return\n40\n1 L\n60\nshow\n1 Tab\n60\nshow\n1 Tab\n60\nshow\nquit\n", data,
				("STEAM_USER_ID", "1002"), ("STEAM_USER_NAME", "Bob"), ("STEAM_FRIENDS", "1001"));

			var board = File.ReadAllLines(Path.Combine(data, "SteamLeaderboards.txt")).Select(line => line.Split('\t')).ToDictionary(entry => entry[3], entry => int.Parse(entry[2]));
			Assert.True(board["Ann"] > board["Bob"] + 500);
			var bobRow = new[] { "1 *", "Bob *", Format(board["Bob"]) + " *" };
			var annRow = new[] { "2", "Ann", Format(board["Ann"]) };
			var cidRow = new[] { "3", "Cid", "01:00.000" };

			// Around me (the board opens on it), Bob highlighted; the global top; the friends: Bob and Ann, not Cid.
			Assert.Equal(new[] { "Friends", "My scores *", "Top" }, Navigation(bob, 0));
			Assert.Equal(bobRow.Concat(annRow).Concat(cidRow), Rows(bob, 0));
			Assert.Equal(new[] { "Friends", "My scores", "Top *" }, Navigation(bob, 1));
			Assert.Equal(bobRow.Concat(annRow).Concat(cidRow), Rows(bob, 1));
			Assert.Equal(new[] { "Friends *", "My scores", "Top" }, Navigation(bob, 2));
			Assert.Equal(bobRow.Concat(annRow), Rows(bob, 2));
		}

		private static string[] Navigation(HostRun run, int show)
		{
			return ChallengeTests.Shown(run.Output, show).SkipWhile(label => !label.StartsWith("Friends")).Take(3).ToArray();
		}

		/// <summary>The rows come after the level list's labels.</summary>
		private static string[] Rows(HostRun run, int show)
		{
			return ChallengeTests.Shown(run.Output, show).SkipWhile(label => label != "Obstacle Easy 2").Skip(1).ToArray();
		}

		private static string Format(int milliseconds)
		{
			return StringFormatter.FormatGameTime(milliseconds * 0.001f);
		}

		[Fact]
		public void RightAndLeftCycleMyScoresTopAndFriends()
		{
			var root = Scene.Obj("Leaderboard", null, false);
			Scene.Add<UIWidget>(root);
			var navigation = Scene.Obj("Navigation", root);
			var items = new[] { "Friends", "My scores", "Top" }.Select(name => Scene.Add<MenuItemBase>(Scene.Obj(name, navigation))).ToArray();
			var nav = Scene.Add<LeaderboardNavigation>(navigation, "_FriendsItem", items[0], "_MyScoresItem", items[1], "_TopItem", items[2],
				"_NavigationButtons", new PlayerControlTypeSprite[0]);
			var menu = Scene.Add<LevelLeaderboardMenu>(root, "offlineGraphic", Scene.Obj("Offline", root, false), "_Navigation", nav);
			root.SetActive(true);
			PlayerControlManager.AddNewPlayerControl(new KeyboardControl(), 0);
			try
			{
				menu.Show();
				string Press(KeyCode key)
				{
					Input.SetHeld(new[] { key });
					Engine.RunFrame();
					Input.SetHeld(new KeyCode[0]);
					Engine.RunFrame();
					return items.Single(item => item.IsHighlighted).name;
				}

				Assert.True(items[1].IsHighlighted);
				// Tab is right and R left on the keyboard.
				Assert.Equal(new[] { "Top", "Friends", "My scores", "Friends", "Top", "My scores" },
					new[] { KeyCode.Tab, KeyCode.Tab, KeyCode.Tab, KeyCode.R, KeyCode.R, KeyCode.R }.Select(Press));
			}
			finally
			{
				PlayerControlManager.ClearPlayerControls();
				UnityEngine.Object.Destroy(root);
				Engine.RunFrame();
			}
		}

		[Fact]
		public void MyScoresAreTheRanksAroundTheLocalUser()
		{
			string folder = HostRun.NewDataFolder();
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
			ulong me = SteamUser.GetThisUserID();
			// Twelve users a second apart; the local user is the seventh.
			File.WriteAllLines(Path.Combine(folder, "SteamLeaderboards.txt"),
				Enumerable.Range(1, 12).Select(i => "Board\t" + (i == 7 ? me : (ulong)i) + "\t" + i * 1000 + "\tUser" + i));
			new GameObject("Leaderboard").AddComponent<SteamLeaderboard>();
			ChallengeLevelManager.CurrentLevelInformation = new ChallengeLevelStoredData { systemName = "Board" };

			// Four above to five below.
			Assert.Equal(Enumerable.Range(3, 10), Scores(LeaderboardViewType.GlobalPersonalRank).Select(score => score.Ranking));
		}

		private static HighScoreData[] Scores(LeaderboardViewType view)
		{
			bool received = false;
			Leaderboard.RegisterHighscoreRecievedAction(() => received = true);
			Leaderboard.GetLeaderboardData(view);
			for (int frame = 0; frame < 10 && !received; frame++)
			{
				Engine.RunFrame();
			}
			return Leaderboard.Highscores;
		}
	}
}
