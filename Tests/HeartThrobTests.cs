using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class HeartThrobTests : IDisposable
	{
		// Heart throb (two to the right of last man standing), its score to win down to 5; its level, the first world's third.
		private const string HeartThrob = "1 RightArrow\n40\n1 RightArrow\n40\n";
		private const string ScoreToWinFive = "1 DownArrow\n5\n1 LeftArrow\n5\n";
		private const string HeartThrobLevel = "1 DownArrow\n10\n1 DownArrow\n10\n";

		[Fact]
		public void APlayerWhoTakesTheGauntletScoresOverTimeAndWinsOnPoints()
		{
			// P2 (arrows) propels along the floor into the gauntlet and on to the wall; P1 stays where it is.
			var run = HostRun.Start(HazardTests.ToHazardMatch(HeartThrob, ScoreToWinFive, HeartThrobLevel) + "40 UpArrow\n60\nshow\n460\nshow\nquit\n");

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "VersusWinScreen" },
				VersusMatchTests.Screens(run.Output));
			Assert.Equal(new[] { "0", "/5", "1", "/5" }, VersusMatchTests.Shown(run.Output, 0));
			Assert.Equal(new[] { "Points", "0", "Captures", "0", "Points", "5", "Captures", "1", "Results" }, VersusMatchTests.Shown(run.Output, 1));
		}

		[Fact]
		public void APlayerWhoTakesACaptureZoneScoresOverTimeAndWinsOnPoints()
		{
			// P1 (WASD) propels along the floor, its tusk through the zone's tag spot, and glides on; P2 stays.
			var run = HostRun.Start(HazardTests.ToHazardMatch(HeartThrob, ScoreToWinFive, HeartThrobLevel) + "40 W\n60\nshow\n460\nshow\nquit\n");

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "VersusWinScreen" },
				VersusMatchTests.Screens(run.Output));
			Assert.Equal(new[] { "1", "/5", "0", "/5" }, VersusMatchTests.Shown(run.Output, 0));
			Assert.Equal(new[] { "Points", "5", "Captures", "1", "Points", "0", "Captures", "0", "Results" }, VersusMatchTests.Shown(run.Output, 1));
		}

		// ---- the rules underneath, in-process: the two keyboard players playing heart throb on its level ----

		/// <summary>
		/// MainScene booted and the heart throb level loaded; the two keyboard controls (WASD, arrows) joined
		/// in slots 0 and 1; the players spawned, let go and playing, as PreGameState and GameScreen leave them.
		/// </summary>
		private static (Player, Player) StartHeartThrob()
		{
			InProcessGame.JoinKeyboardPlayers(Levels.HeartThrobScene, MatchType.HeartThrob);
			SingletonBase<PlayerOptions>.Instance.IsInLocalPlay = true;
			return InProcessGame.SpawnAndPlay();
		}

		private static int Captures(Player player)
		{
			return MatchTypeController.CurrentMatchType.SecondaryScoreVariable.GetValue(player.PlayerNumber - 1);
		}

		public void Dispose()
		{
			InProcessGame.LeaveMatch();
		}

		[Fact]
		public void ATuskInTheHoldersHeartHandsTheGauntletOverAndEachPointShowsAPlusOne()
		{
			var (first, second) = StartHeartThrob();
			var gauntlet = UnityEngine.Object.FindObjectOfType<HeartThrobGauntlet>();

			// The second player touches the gauntlet; the first, three units left of the holder's heart and pointing at
			// it, propels into it and is stopped there (the stand-in's bodies pass through each other, Unity's collide).
			InProcessGame.Place(second, new Vector3(gauntlet.transform.position.x, -11.6f, 0f));
			InProcessGame.Frames(2);
			Player firstHolder = gauntlet.GetLeader();
			InProcessGame.Place(first, second.HeartSprite.transform.position + new Vector3(-3f, 0f, 0f));
			InProcessGame.Frames(30, KeyCode.W);
			InProcessGame.Place(first, first.PlayerSections[0].transform.position);
			Player secondHolder = gauntlet.GetLeader();
			bool[] heartsShown = { first.HeartSprite.activeSelf, second.HeartSprite.activeSelf };
			InProcessGame.Frames(70);

			Assert.Same(second, firstHolder);
			Assert.Same(first, secondHolder);
			Assert.Equal(new[] { true, false }, heartsShown);
			Assert.Equal(1, Captures(first));
			Assert.Equal(1, Captures(second));
			Assert.True(first.Score >= 1, "the new holder scored " + first.Score);
			Assert.Equal(first.Score + second.Score, UnityEngine.Object.FindObjectsOfType<PlusOnePoint>().Length);
		}

		[Fact]
		public void AZoneTakenFromItsHolderPushesTheHolderAwayAndScoresOnlyForTheNewOne()
		{
			var (first, second) = StartHeartThrob();
			var zone = UnityEngine.Object.FindObjectOfType<KingOfTheHillCaptureZone>();
			Vector3 spot = zone.transform.position;
			spot.y = -11.6f;

			// The first player's tusk into the tag spot from the left; then, while it is still in the zone, the second
			// player's from the right.
			InProcessGame.Place(first, spot + new Vector3(-0.8f, 0f, 0f));
			InProcessGame.Frames(2);
			Player firstHolder = zone.CurrentLeader;
			float distance = Vector3.Distance(first.GetPlayerPosition(), zone.transform.position);
			InProcessGame.Place(second, spot + new Vector3(0.8f, 0f, 0f), true);
			InProcessGame.Frames(2);
			Player secondHolder = zone.CurrentLeader;
			InProcessGame.Frames(70);

			Assert.Same(first, firstHolder);
			Assert.Same(second, secondHolder);
			Assert.True(Vector3.Distance(first.GetPlayerPosition(), zone.transform.position) > distance + 1f, "the first holder was not pushed away");
			Assert.Equal(1, Captures(first));
			Assert.Equal(1, Captures(second));
			Assert.Equal(0, first.Score);
			Assert.True(second.Score >= 1, "the new holder scored " + second.Score);
		}
	}
}
