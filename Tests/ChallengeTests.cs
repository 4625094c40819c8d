using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class ChallengeTests
	{
		// Boot, down to Challenge, in; Obstacles, Easy, the first level; into the countdown (the run starts about 285
		// frames after the level is chosen).
		internal const string ToFirstObstacleLevel = "600\n1 DownArrow\n5\n1 Return\n40\n1 Return\n40\n1 Return\n40\n1 Return\n200\n";
		// Propel straight on, from the start of the run, to the finish line (or through the targets); wait for the results.
		internal const string Propel = "300 W\n100\n";
		// Holds back the propel for over a second of the run.
		internal const string HoldBack = "145\n";
		// From the results to the post menu.
		private const string Continue = "1 Return\n60\n";

		internal static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		/// <summary>A time label ("mm:ss.fff") in seconds.</summary>
		internal static double Seconds(string label)
		{
			return TimeSpan.ParseExact(label, @"mm\:ss\.fff", CultureInfo.InvariantCulture).TotalSeconds;
		}

		[Fact]
		public void AnObstacleRunFromTheTitleEndsAtTheFinishWithItsTimeAndMedalAndSavesTheBestTime()
		{
			var run = HostRun.Start(ToFirstObstacleLevel + Propel + "show\nquit\n");
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Select(l => l.Substring(8).Trim()).Skip(2);
			Assert.Equal(new[] { "TitleScreen", "ChallengeLevelSelect", "ChallengePreGameState", "ChallengePlayScreen", "ChallengeResultsScreen" }, screens);

			var results = Shown(run.Output, 0);
			Assert.Equal("Obstacle Easy 1", results[0]);
			double time = Seconds(results[1]);
			Assert.InRange(time, 1, 10);
			Assert.Contains("Platinum", results);
			Assert.Contains("<Level id=\"101\" value=\"" + Math.Round(time * 1000) + "\" />", File.ReadAllText(Path.Combine(run.DataPath, "save.xml")));
		}

		[Fact]
		public void ATargetRunEndsWhenTheLastTargetBreaks()
		{
			// As to the obstacles, with Targets chosen on the type carousel.
			var run = HostRun.Start("600\n1 DownArrow\n5\n1 Return\n40\n1 D\n40\n1 Return\n40\n1 Return\n40\n1 Return\n200\n" + Propel + "show\nquit\n");
			var results = Shown(run.Output, 0);
			Assert.Equal("ChallengeResultsScreen", run.Output.Split("show: ")[1].Split('\n')[0]);
			Assert.Equal("Target Easy 1", results[0]);
			Assert.InRange(Seconds(results[1]), 1, 10);
		}

		[Fact]
		public void ASlowerRetryKeepsTheBestTimeAndTheNextLevelTimesItsOwnRun()
		{
			// A run, a retry that holds back a while before propelling, then the next level.
			var run = HostRun.Start(ToFirstObstacleLevel + Propel + "show\n" + Continue + "1 Return\n200\n" + HoldBack + Propel + "show\n" + Continue +
				"1 DownArrow\n5\n1 Return\n200\n" + Propel + "show\nquit\n");
			var first = Shown(run.Output, 0);
			var retry = Shown(run.Output, 1);
			var next = Shown(run.Output, 2);

			double best = Seconds(first[1]);
			Assert.Equal("Obstacle Easy 1", retry[0]);
			Assert.True(Seconds(retry[1]) > best + 0.5);
			Assert.StartsWith("+ ", retry[2]);
			Assert.Equal(first[1], retry[retry.ToList().IndexOf("Best time") + 1]);
			Assert.Contains("<Level id=\"101\" value=\"" + Math.Round(best * 1000) + "\" />", File.ReadAllText(Path.Combine(run.DataPath, "save.xml")));

			// Its own time (the same straight run), not added to the retry's.
			Assert.Equal("Obstacle Easy 2", next[0]);
			Assert.InRange(Seconds(next[1]), best - 0.1, best + 0.1);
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
	}
}
