using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class HazardTests
	{
		/// <summary>
		/// From the title to a match of two keyboard players on the hazard level: versus, the mode reached with the
		/// given keys, its options stepped with the given keys (starting on the rounds), both keyboards join and ready
		/// up, the first world's second level; through the countdown until both players lie on the floor.
		/// </summary>
		internal static string ToHazardMatch(string modeKeys, string optionKeys)
		{
			return "600\n1 Return\n40\n" + modeKeys + "1 Return\n40\n" + optionKeys + "1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"1 Return\n40\n1 DownArrow\n10\n1 Return\n330\n";
		}

		/// <summary>The position of each active player that the index-th `show` printed, by player number.</summary>
		internal static Dictionary<int, Vector2> Positions(string output, int index)
		{
			return output.Split("show: ").Skip(1).ElementAt(index).Split('\n')
				.Where(l => l.StartsWith("player: ")).Select(l => l.Substring(8).Trim().Split(' '))
				.ToDictionary(w => int.Parse(w[0]), w => new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
		}

		/// <summary>The lives counts ("x N") of the players' HUDs that the index-th `show` printed, in player order.</summary>
		private static string[] Lives(string output, int index)
		{
			return VersusMatchTests.Shown(output, index).Where(l => l.StartsWith("x ")).ToArray();
		}

		[Fact]
		public void APlayerFlyingIntoTheLaserLosesLivesAndOneFlyingIntoTheBumperIsPushedBack()
		{
			// Last man standing with ten lives. P2 (arrows) turns up and flies at the bumper above it, letting go just as
			// it gets there; P1 (WASD) turns up and flies through the laser that crosses the arena near the ceiling.
			var run = HostRun.Start(ToHazardMatch("", "1 DownArrow\n5\n1 RightArrow\n5\n1 RightArrow\n5\n") +
				"show\n20 LeftArrow\n40 UpArrow\nshow\n20\nshow\n20 A\n110 W\nshow\nquit\n");

			Assert.Equal(new[] { "x 10", "x 10" }, Lives(run.Output, 0));
			Vector2 atBumper = Positions(run.Output, 1)[2], after = Positions(run.Output, 2)[2];
			Assert.True(atBumper.y > -7f, "P2 reached " + atBumper);
			Assert.True(after.y < atBumper.y - 2f, "P2 went from " + atBumper + " to " + after);
			Assert.True(Positions(run.Output, 3)[1].y > 8f, "P1 reached " + Positions(run.Output, 3)[1]);
			// The laser takes two lives a hit.
			Assert.Equal(new[] { "x 8", "x 10" }, Lives(run.Output, 3));
		}

		[Fact]
		public void AfterAHazardHitNoHazardCanHitThePlayerAgainUntilTheDelayHasPassed()
		{
			var controller = new GameObject("Player").AddComponent<PlayerHazardDelayController>();
			bool first = controller.CanPlayerHitHazard();
			var later = new List<bool>();
			for (int frame = 1; frame <= 45; frame++)
			{
				Engine.RunFrame();
				if (frame == 10 || frame == 20 || frame == 35 || frame == 45) later.Add(controller.CanPlayerHitHazard());
			}
			Object.Destroy(controller.gameObject);
			Engine.RunFrame();

			// Hits asked for 10, 20, 35 and 45 frames on: the delay (half a second, 30 frames) runs from the last hit that counted.
			Assert.True(first);
			Assert.Equal(new[] { false, false, true, false }, later);
		}
	}
}
