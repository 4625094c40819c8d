using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ChallengeTests
	{
		// Boot, down to Challenge, in: the type carousel, on Obstacles (D turns it to Targets).
		internal const string ToChallenge = "600\n1 DownArrow\n5\n1 Return\n40\n";
		// The type, the first difficulty, the first level: the countdown starts.
		internal const string FirstLevel = "1 Return\n40\n1 Return\n40\n1 Return\n";
		// Through the countdown: the player can move about 240 frames after the level is chosen.
		internal const string ToFirstObstacleLevel = ToChallenge + FirstLevel + "200\n";
		// Propel straight on, from the start of the run, to the finish line (or through the targets); wait for the results.
		internal const string Propel = "300 W\n100\n";
		// Holds back the propel for over a second of the run.
		internal const string HoldBack = "145\n";
		// From the results to the post menu, and its first item, retry, through the countdown.
		private const string Retry = "1 Return\n60\n1 Return\n200\n";

		/// <summary>The labels that the index-th `show` printed.</summary>
		internal static string[] Shown(string output, int index)
		{
			return Show(output, index).Skip(1).Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		/// <summary>The screen that the index-th `show` printed.</summary>
		internal static string ShownScreen(string output, int index)
		{
			return Show(output, index)[0].Trim();
		}

		private static string[] Show(string output, int index)
		{
			return output.Split("show: ").Skip(1).ElementAt(index).Split('\n');
		}

		/// <summary>A time label ("mm:ss.fff") in seconds.</summary>
		internal static double Seconds(string label)
		{
			return TimeSpan.ParseExact(label, @"mm\:ss\.fff", CultureInfo.InvariantCulture).TotalSeconds;
		}

		private static string Saved(HostRun run)
		{
			return File.ReadAllText(Path.Combine(run.DataPath, "save.xml"));
		}

		[Fact]
		public void AnObstacleRunShowsItsTimeAndMedalAndASlowerRetryRacesItsGhostAndKeepsTheBest()
		{
			// Ann's run, looked at in the countdown, the run and the results; then a retry that holds back before propelling.
			var run = HostRun.Start(ToChallenge + FirstLevel + "80\nshow\n120\n60 W\nshow\n240 W\n100\nshow\n" +
				Retry + HoldBack + "show\n" + Propel + "show\nquit\n", null, ("STEAM_USER_NAME", "Ann"));
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Select(l => l.Substring(8).Trim()).Skip(2);
			Assert.Equal(new[] { "TitleScreen", "ChallengeLevelSelect", "ChallengePreGameState", "ChallengePlayScreen", "ChallengeResultsScreen",
				"ChallengePostScreenMenu", "ChallengePreGameState", "ChallengePlayScreen", "ChallengeResultsScreen" }, screens);

			Assert.Equal("ChallengePreGameState", ShownScreen(run.Output, 0));
			Assert.Contains("3", Shown(run.Output, 0));
			Assert.Equal("ChallengePlayScreen", ShownScreen(run.Output, 1));
			Assert.DoesNotContain("Ann", Shown(run.Output, 1));

			// The results: the level, the time, no difference (no best before), its medal (under ten seconds: platinum), and
			// the run as the new best.
			var first = Shown(run.Output, 2);
			Assert.Equal("ChallengeResultsScreen", ShownScreen(run.Output, 2));
			Assert.Equal("Obstacle Easy 1", first[0]);
			double best = Seconds(first[1]);
			Assert.InRange(best, 1, 10);
			Assert.Equal(new[] { "00:00.000", "Platinum", "Best time", first[1] }, first.Skip(2).Take(4));
			Assert.Contains("<Level id=\"101\" value=\"" + Math.Round(best * 1000) + "\" />", Saved(run));

			// The retry races Ann's ghost (its name label); slower, it shows the first time as the best and keeps it.
			Assert.Equal("ChallengePlayScreen", ShownScreen(run.Output, 3));
			Assert.Contains("Ann", Shown(run.Output, 3));
			var retry = Shown(run.Output, 4);
			Assert.True(Seconds(retry[1]) > best + 0.5);
			Assert.StartsWith("+ ", retry[2]);
			Assert.Equal(new[] { "Best time", first[1] }, retry.SkipWhile(label => label != "Best time").Take(2));
			Assert.Contains("<Level id=\"101\" value=\"" + Math.Round(best * 1000) + "\" />", Saved(run));
		}

		[Fact]
		public void ATargetRunEndsWhenTheLastTargetBreaks()
		{
			// Targets chosen on the type carousel; the run is looked at past the second of the three targets, then at the end.
			var run = HostRun.Start(ToChallenge + "1 D\n40\n" + FirstLevel + "200\n130 W\nshow\n170 W\n100\nshow\nquit\n");
			Assert.Equal("ChallengePlayScreen", ShownScreen(run.Output, 0));
			double clock = Seconds(Shown(run.Output, 0)[0]);

			var results = Shown(run.Output, 1);
			Assert.Equal("ChallengeResultsScreen", ShownScreen(run.Output, 1));
			Assert.Equal("Target Easy 1", results[0]);
			Assert.InRange(Seconds(results[1]), clock + 0.1, 10);
		}

		[Fact]
		public void AMedalNeedsATimeBelowItsThresholdAndNoTimeEarnsNone()
		{
			var times = new MedalTimes { platinum = 10, gold = 15, silver = 20, bronze = 30 };
			Assert.Equal(MedalType.platinum, times.GetMedalType(9.99f));
			Assert.Equal(MedalType.gold, times.GetMedalType(10f));
			Assert.Equal(MedalType.bronze, times.GetMedalType(29.99f));
			Assert.Equal(MedalType.none, times.GetMedalType(30f));
			Assert.Equal(MedalType.none, times.GetMedalType(0f));
			Assert.Equal(MedalType.none, times.GetMedalType((float?)null));
		}

		[Fact]
		public void ARunBecomesTheBestTimeWhenThereIsNoneOrItIsFasterAndClearingTheScoresLeavesNone()
		{
			string folder = HostRun.NewDataFolder();
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
			// No leaderboard: no ghost file is named and no score goes up.
			Leaderboard.Initialize(null);
			UserSaving.Initialize();
			UserSaving.GameSaveData = new SaveData();
			var go = new GameObject("Challenge");
			go.AddComponent<ChallengeScoreController>();
			var ghosts = go.AddComponent<GhostPlayerManager>();
			var scores = SingletonBase<ChallengeScoreController>.Instance;
			scores.Initialize();
			scores.CacheChallengeModeTimes();
			ChallengeLevelManager.CurrentLevelInformation = ChallengeLevelManager.GetLevelFromID(101);

			// The results screen's rule, with the best time as it stands before the run.
			var checkIfHighScore = typeof(ChallengeResultsScreen).GetMethod("CheckIfHighScore", BindingFlags.NonPublic | BindingFlags.Static);
			float? Run(float time)
			{
				checkIfHighScore.Invoke(null, new object[] { time, scores.GetCurrentLevelScore(), ghosts });
				return scores.GetCurrentLevelScore();
			}

			Assert.Equal(20f, Run(20f));
			Assert.Equal(20f, Run(25f));
			Assert.Equal(12.5f, Run(12.5f));
			Assert.Contains("<Level id=\"101\" value=\"12500\" />", File.ReadAllText(Path.Combine(folder, "save.xml")));

			// Clearing every level's score leaves no best time, in the save too.
			scores.ClearAllLevelScores();
			Assert.Null(scores.GetCurrentLevelScore());
			Assert.Contains("<Level id=\"101\" value=\"-1000\" />", File.ReadAllText(Path.Combine(folder, "save.xml")));
			UnityEngine.Object.Destroy(go);
			Engine.RunFrame();
		}

		[Fact]
		public void TheChallengeLevelListComesBackFromSerializeAndDeserializeAsItWas()
		{
			var storage = new GameObject("XmlLevelStorage").AddComponent<XmlLevelStorage>();
			storage.serializedLevelsDB = Resources.Load<TextAsset>("ChallengeMode/SerializedLevelsDB");
			var levels = storage.DeserializeXML();

			// SerializeToXML writes under Application.dataPath: here the copy beside the build, put back as it was after.
			string path = Application.dataPath + "/Resources/ChallengeMode/SerializedLevelsDB.xml";
			byte[] copy = File.ReadAllBytes(path);
			try
			{
				storage.SerializeToXML(levels);
				storage.serializedLevelsDB = Resources.Load<TextAsset>("ChallengeMode/SerializedLevelsDB");
				var again = storage.DeserializeXML();

				Assert.Equal(Describe(levels), Describe(again));
				Assert.Contains("7 201 Challenge_Target_Easy_1 Target Easy 1 Easy 1 10/15/20/30 False 1 Full", Describe(again));
			}
			finally
			{
				File.WriteAllBytes(path, copy);
				UnityEngine.Object.Destroy(storage.gameObject);
			}
		}

		/// <summary>Every type, group and level of the list with the fields the game reads, one line each.</summary>
		private static string[] Describe(ChallengeLevelCollection collection)
		{
			return collection.ChallengeTypes.SelectMany(type => type.groups.SelectMany(group =>
				new[] { type.id + " " + type.name + " / " + group.id + " " + group.name + " " + group.enabledInGame + " " + Medals(group.medalTimes) }
					.Concat(group.levels.Select(level => level.order + " " + level.id + " " + level.systemName + " " + level.title + " " + level.difficulty + " " +
						level.worldCategory + " " + Medals(level.medalTimes) + " " + level.locked + " " + level.version + " " + level.allowedGameVersions))))
				.ToArray();
		}

		private static string Medals(MedalTimes times)
		{
			return times.platinum + "/" + times.gold + "/" + times.silver + "/" + times.bronze;
		}
	}
}
