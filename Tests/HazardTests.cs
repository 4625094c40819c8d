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
		/// up, the first world's second level (or the one the level keys reach); through the countdown until both players
		/// lie on the floor.
		/// </summary>
		internal static string ToHazardMatch(string modeKeys, string optionKeys, string levelKeys = "1 DownArrow\n10\n")
		{
			return "600\n1 Return\n40\n" + modeKeys + "1 Return\n40\n" + optionKeys + "1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"1 Return\n40\n" + levelKeys + "1 Return\n330\n";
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

		/// <summary>The lengths, in frames, of the stretches in which the object was active, over the frames sampled.</summary>
		private static List<int> OnStretches(IEnumerable<bool> samples)
		{
			var stretches = new List<int>();
			int length = 0;
			foreach (bool on in samples.Append(false))
			{
				if (on) length++;
				else if (length > 0) { stretches.Add(length); length = 0; }
			}
			return stretches;
		}

		[Fact]
		public void TheDeathLaserIsOnOnlyWhileFiringAndTheElectricBeamForItsOnTime()
		{
			InProcessGame.JoinKeyboardPlayers(Levels.HazardsScene, MatchType.LastManStanding);
			GameObject deathBeam = Object.FindObjectOfType<GiantDeathLaser>().transform.Find("Beam").gameObject;
			GameObject electricBeam = Object.FindObjectOfType<ElectricityBeamHazard>().DamageBeam;
			var deathSamples = new List<bool>();
			var electricSamples = new List<bool>();
			// Twenty seconds: the laser recharges 4 s, heats up 1.5 s and fires 1 s; the beam warms up 1 s, is on 1.5 s, then
			// off for the rest of its 3 s interval.
			for (int frame = 0; frame < 1200; frame++)
			{
				InProcessGame.Frames(1);
				deathSamples.Add(deathBeam.activeSelf);
				electricSamples.Add(electricBeam.activeSelf);
			}
			InProcessGame.LeaveMatch();

			List<int> firings = OnStretches(deathSamples), beams = OnStretches(electricSamples);
			Assert.True(firings.Count >= 2, "fired " + firings.Count + " times");
			Assert.All(firings, length => Assert.InRange(length, 59, 61));
			Assert.True(beams.Count >= 3, "beam on " + beams.Count + " times");
			Assert.All(beams.Take(beams.Count - 1), length => Assert.InRange(length, 89, 91));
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
