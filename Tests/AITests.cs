using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class AITests : IDisposable
	{
		[Fact]
		public void AComputerPlayerGoesForTheOthersPausesWithTheGameAndWins()
		{
			// Last man standing with one life; both keyboards join and P adds a computer player (P3, above P1). Only the
			// computer plays. A while in: paused a second, then resumed; then on to the end of the match.
			string script = "600\n1 Return\n40\n1 Return\n40\n1 DownArrow\n5\n1 LeftArrow\n5\n1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 P\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"1 Return\n40\n1 Return\n240\n" +
				"show\n150\nshow\n1 Escape\n5\nshow\n60\nshow\n1 Return\n60\nshow\n400\nshow\nquit\n";
			var run = HostRun.Start(script);

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "PauseScreen", "GameScreen", "VersusWinScreen" },
				VersusMatchTests.Screens(run.Output));
			Assert.Equal(new[] { 1, 2, 3 }, HazardTests.Positions(run.Output, 0).Keys);
			// The computer took P1's life, and is on its way to P2.
			var taken = HazardTests.Positions(run.Output, 1);
			Assert.Equal(new[] { 2, 3 }, taken.Keys);
			Assert.Equal(HazardTests.Positions(run.Output, 2), HazardTests.Positions(run.Output, 3));
			var resumed = HazardTests.Positions(run.Output, 4);
			Assert.True(Vector2.Distance(resumed[3], resumed[2]) < Vector2.Distance(taken[3], taken[2]) - 5f, "from " + taken[3] + " to " + resumed[3]);
			Assert.Equal(new[] { "Kills", "0", "Hits", "0", "Kills", "0", "Hits", "0", "Kills", "2", "Hits", "2", "Results" }, VersusMatchTests.Shown(run.Output, 5));
		}

		// ---- in-process: the two keyboard players in a match on the first level ----

		public void Dispose()
		{
			InProcessGame.LeaveMatch();
		}

		[Fact]
		public void TogglePlayerAIHandsAKeyboardPlayerToTheComputerAndBack()
		{
			InProcessGame.JoinKeyboardPlayers("Versus_Asteroids", MatchType.LastManStanding);
			var (first, second) = InProcessGame.SpawnAndPlay();
			InProcessGame.Frames(60);

			// Handed to the computer, the first player goes for the second; handed back, with no key held, it drifts to a stop.
			PlayerManager.TogglePlayerAI(first);
			float before = Vector3.Distance(first.GetPlayerPosition(), second.GetPlayerPosition());
			InProcessGame.Frames(60);
			float driven = before - Vector3.Distance(first.GetPlayerPosition(), second.GetPlayerPosition());
			PlayerManager.TogglePlayerAI(first);
			InProcessGame.Frames(240);
			Vector3 handedBack = first.GetPlayerPosition();
			InProcessGame.Frames(60);
			float drifted = Vector3.Distance(handedBack, first.GetPlayerPosition());

			Assert.True(driven > 5f, "the computer took it " + driven + " nearer");
			Assert.True(drifted < 1f, "handed back, it moved " + drifted);
		}
	}
}
