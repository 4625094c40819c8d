using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class VersusMatchTests : System.IDisposable
	{
		/// <summary>Versus, then the match type: last man standing is the first on the carousel, score attack the next.</summary>
		internal const string LastManStanding = "1 Return\n40\n";
		internal const string ScoreAttack = "1 RightArrow\n40\n1 Return\n40\n";

		/// <summary>
		/// From the title to a match of two keyboard players: versus, the match type's options (the given keys step them,
		/// starting on the rounds), both keyboards join and ready up, the first level of the first world.
		/// </summary>
		internal static string ToMatch(string matchType, string optionKeys)
		{
			return "600\n1 Return\n40\n" + matchType + optionKeys + "1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"1 Return\n40\n1 Return\n60\n";
		}

		internal static string[] Screens(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(3).Select(l => l.Substring(8).Trim()).ToArray();
		}

		internal static string[] Shown(string output, int index)
		{
			return Lines(output, index, "label: ");
		}

		/// <summary>The players in the match that the index-th `show` printed: "number x y".</summary>
		internal static string[] Players(string output, int index)
		{
			return Lines(output, index, "player: ");
		}

		private static string[] Lines(string output, int index, string kind)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith(kind)).Select(l => l.Substring(kind.Length).Trim()).ToArray();
		}

		[Fact]
		public void LastManStandingOverTwoRoundsWithOneLifeEndsWithTheScoreScreensAndExitsToTheTitle()
		{
			// Two rounds to win, one life. Each round: the round's banner and the count, then P1 (WASD) flies right into
			// P2's heart: P2 is out of the match, and the round (then the match) goes to P1. The results; their menu's last
			// item goes back to the title.
			string round = "35\nshow\n60\nshow\n";
			var run = HostRun.Start(ToMatch(LastManStanding, "1 RightArrow\n5\n1 DownArrow\n5\n1 LeftArrow\n5\n") +
				round + "325 W\nshow\n85\n" + round + "320 W\nshow\n175\nshow\n1 Return\n40\nshow\n1 UpArrow\n5\n1 Return\n60\nshow\nquit\n");

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "RoundWinScreen",
				"PreGameState", "GameScreen", "VersusWinScreen", "ScoreScreenMenu", "PostGameState", "TitleScreen" }, Screens(run.Output));
			Assert.Equal(new[] { "Round 1" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "3" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "1", "2" }, Players(run.Output, 1).Select(p => p.Split(' ')[0]));
			Assert.Equal(new[] { "Point!", "p1" }, Shown(run.Output, 2));
			Assert.Equal(new[] { "1" }, Players(run.Output, 2).Select(p => p.Split(' ')[0]));
			Assert.Equal(new[] { "Round 2" }, Shown(run.Output, 3));
			Assert.Equal(new[] { "3" }, Shown(run.Output, 4));
			Assert.Equal(new[] { "Match!" }, Shown(run.Output, 5));
			Assert.Equal(new[] { "1" }, Players(run.Output, 5).Select(p => p.Split(' ')[0]));
			Assert.Equal(new[] { "Kills", "2", "Hits", "2", "Rounds", "2", "Kills", "0", "Hits", "0", "Rounds", "0", "Results" }, Shown(run.Output, 6));
			Assert.Equal(new[] { "Rematch *", "Level select", "Player select", "Title" }, Shown(run.Output, 7));
			Assert.Equal(new[] { "Versus *", "Challenge", "Options", "Credits" }, Shown(run.Output, 8));
		}

		// P1's way to P2's heart again and again in score attack. P2 lies where it fell; P1 keeps its nose down to the floor,
		// so its tusk reaches P2's heart low while its own heart stays high over P2's tusk. First pass: along the floor,
		// through P2, to the right wall. Each further pass starts from rest there: up and to the left over P2, round and
		// down nose first, along the floor through P2 again and back to the wall (the turns left and right are alike, so
		// each pass ends as the first did).
		private const string FirstPass = "60 W\n6 W D\n150 W\n30\n";
		private const string Round = "30 A\n40\n40 W\n30 D\n70\n";
		private const string Pass = Round + "120 W\n30\n";

		[Fact]
		public void ScoreAttackOverTwoRoundsIsWonAtTheScoreToWinAndARematchStartsANewMatchOnTheSameLevel()
		{
			// Two rounds to win, 5 to win a round, a minute's limit. Each round P1 scores five times into P2's heart; then the
			// results, their menu, and rematch.
			string countdown = "35\nshow\n60\nshow\n";
			var run = HostRun.Start(ToMatch(ScoreAttack, "1 RightArrow\n5\n1 DownArrow\n5\n1 LeftArrow\n5\n1 DownArrow\n5\n1 RightArrow\n5\n") +
				countdown + "160\n" + FirstPass + Pass + Pass + Pass + Round + "110 W\nshow\n75\n" +
				countdown + "154\n" + FirstPass + Pass + Pass + Pass + Round + "100 W\nshow\n150\nshow\n" +
				"1 Return\n40\nshow\n1 Return\n100\nshow\n250\nshow\nquit\n");

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "RoundWinScreen",
				"PreGameState", "GameScreen", "VersusWinScreen", "ScoreScreenMenu", "PreGameState", "GameScreen" }, Screens(run.Output));
			Assert.Equal(new[] { "0", "/5", "0", "/5", "Round 1" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "0", "/5", "0", "/5", "3" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "5", "/5", "0", "/5", "Point!", "p1" }, Shown(run.Output, 2));
			Assert.Equal(new[] { "0", "/5", "0", "/5", "Round 2" }, Shown(run.Output, 3));
			Assert.Equal(new[] { "0", "/5", "0", "/5", "3" }, Shown(run.Output, 4));
			Assert.Equal(new[] { "Match!" }, Shown(run.Output, 5));
			Assert.Equal(new[] { "Points", "10", "Hits taken", "0", "Rounds", "2", "Points", "0", "Hits taken", "10", "Rounds", "0", "Results" },
				Shown(run.Output, 6));
			Assert.Equal("Rematch *", Shown(run.Output, 7)[0]);
			Assert.Equal(new[] { "0", "/5", "0", "/5", "Round 1" }, Shown(run.Output, 8));
			Assert.Contains("Asteroids", Shown(run.Output, 9));
		}

		// ---- the rules underneath, in-process: players stand in the match's lists as the spawn puts them there ----

		private static MatchTypeBase StartMatch(MatchType matchType)
		{
			MatchTypeController.ChangeMatchType(matchType);
			MatchTypeBase rules = MatchTypeController.CurrentMatchType;
			rules.OnLoadedMatch();
			rules.OnBeginMatch();
			return rules;
		}

		private static Player NewPlayer(int number)
		{
			// Inactive: the rules read only its number, lives and score, and the frames run below leave it alone.
			var go = new GameObject("Player" + number);
			go.SetActive(false);
			var player = go.AddComponent<Player>();
			player.PlayerNumber = number;
			player.Lives = 1;
			PlayerManager.ActivePlayers.Add(player);
			PlayerManager.ActiveAndDefeatedPlayers.Add(player);
			return player;
		}

		/// <summary>The game screen, as the match has it; inactive, so nothing it starts runs on.</summary>
		private static GameScreen NewGameScreen()
		{
			var go = new GameObject("GameScreen");
			go.SetActive(false);
			return go.AddComponent<GameScreen>();
		}

		/// <summary>A heart hit took the player's last life.</summary>
		private static Player Lose(Player player)
		{
			player.Lives = 0;
			return player;
		}

		/// <summary>The match is left: the rules stop, the players and rounds are cleared, the options are back to the defaults.</summary>
		public void Dispose()
		{
			if (MatchTypeController.CurrentMatchType != null) MatchTypeController.CurrentMatchType.Reset();
			PlayerManager.ClearPlayers();
			RoundWinController.Reset();
			MatchOptions.Rounds = 1;
			MatchTypeController.ChangeMatchType(MatchType.LastManStanding);
		}

		[Fact]
		public void DefeatsTakePlayersOutUntilOneIsLeftAndTheDefeatedRankByHowLongTheyLasted()
		{
			MatchTypeBase rules = StartMatch(MatchType.LastManStanding);
			GameScreen screen = NewGameScreen();
			Player p1 = NewPlayer(1), p2 = NewPlayer(2), p3 = NewPlayer(3);

			screen.PlayerDefeated(Lose(p3));
			Assert.False(rules.IsDone);
			screen.PlayerDefeated(Lose(p1));
			screen.PlayerDefeated(Lose(p2));

			Assert.Equal(new[] { p2 }, PlayerManager.ActivePlayers);
			Assert.True(rules.IsDone);
			Assert.Equal(new Dictionary<int, int> { { 0, 2 }, { 1, 1 }, { 2, 3 } }, rules.ReportRanking());
		}

		[Fact]
		public void APlayerLeftAloneIsNeverTakenOutAndNobodyIsOnceTheTimeHasRunOut()
		{
			StartMatch(MatchType.LastManStanding);
			Player p1 = NewPlayer(1);
			NewGameScreen().PlayerDefeated(Lose(p1));

			Player p2 = NewPlayer(2), p3 = NewPlayer(3);
			GameScreen screen = NewGameScreen();
			screen.GameTimer_TimerFinished();
			screen.PlayerDefeated(Lose(p2));

			Assert.Equal(new[] { p1, p2, p3 }, PlayerManager.ActivePlayers);
		}

		[Fact]
		public void RoundsGoToEveryoneRankedFirstAndTheMatchRanksByRoundsWonThenPointsWithTiesSharingARank()
		{
			// Score attack to two rounds, four players, each round ended by the time limit. Round one: P1 and P2 tie on
			// points, both win it. Round two: P1 alone, which wins the match. P3 and P4 won nothing and scored alike.
			MatchOptions.Rounds = 2;
			Player[] players = { NewPlayer(1), NewPlayer(2), NewPlayer(3), NewPlayer(4) };
			foreach (int[] points in new[] { new[] { 3, 3, 1, 1 }, new[] { 2, 0, 1, 1 } })
			{
				Assert.False(RoundWinController.HasMatchBeenWon());
				MatchTypeBase rules = StartMatch(MatchType.ScoreAttack);
				for (int i = 0; i < players.Length; i++)
				{
					players[i].Score = points[i];
					rules.PrimaryScoreVariable.SetValue(i, points[i]);
				}
				Assert.True(rules.OnGameTimerFinished(null));
				RoundWinController.MatchFinished();
				// The same end reported again (within three seconds) is not a round of its own.
				RoundWinController.MatchFinished();
				for (int frame = 0; frame < 200; frame++) Engine.RunFrame();
			}

			Assert.Equal(new[] { 0 }, RoundWinController.GetMostRecentRoundWinners());
			Assert.True(RoundWinController.HasMatchBeenWon());
			Assert.Equal(2, RoundWinController.GetCurrentRounds());
			Assert.Equal(new[] { 2, 1, 0, 0 }, Enumerable.Range(0, 4).Select(RoundWinController.GetRoundsWon));
			Assert.Equal(new Dictionary<int, int> { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 3 } }, RoundWinController.GetRankings());
		}
	}
}
