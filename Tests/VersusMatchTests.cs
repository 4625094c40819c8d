using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class VersusMatchTests : System.IDisposable
	{
		/// <summary>
		/// From the title to a match of two keyboard players: versus, last man standing's options (the given keys step
		/// them, starting on the rounds), both keyboards join and ready up, the first level of the first world.
		/// </summary>
		internal static string ToMatch(string optionKeys)
		{
			return "600\n1 Return\n40\n1 Return\n40\n" + optionKeys + "1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"1 Return\n40\n1 Return\n60\n";
		}

		internal static string[] Screens(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(3).Select(l => l.Substring(8).Trim()).ToArray();
		}

		internal static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void AOneLifeMatchBetweenTwoPlayersEndsWithTheScoreScreens()
		{
			// One life. P1 (WASD) flies right into P2's heart; the results, then continue to their menu and its last
			// item, back to the title.
			var run = HostRun.Start(ToMatch("1 DownArrow\n5\n1 LeftArrow\n5\n") + "600 W\nshow\n1 Return\n40\nshow\n1 UpArrow\n5\n1 Return\n60\nquit\n");
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "VersusWinScreen", "ScoreScreenMenu",
				"PostGameState", "TitleScreen" }, Screens(run.Output));
			Assert.Equal(new[] { "Kills", "1", "Hits", "1", "Kills", "0", "Hits", "0", "Results" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "Rematch *", "Level select", "Player select", "Title" }, Shown(run.Output, 1));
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

		/// <summary>The match is left: the rules stop, the players and rounds are cleared, the options are back to the defaults.</summary>
		public void Dispose()
		{
			if (MatchTypeController.CurrentMatchType != null) MatchTypeController.CurrentMatchType.Reset();
			PlayerManager.ClearPlayers();
			RoundWinController.Reset();
			MatchOptions.Rounds = 1;
			MatchTypeController.ChangeMatchType(MatchType.LastManStanding);
		}

		/// <summary>What GameScreen does with a player whose last life is gone.</summary>
		private static void Defeat(Player player)
		{
			player.Lives = 0;
			PlayerManager.RemovePlayer(player);
		}

		[Fact]
		public void LastManStandingIsDoneWhenOnePlayerIsLeftAndRanksTheDefeatedByHowLongTheyLasted()
		{
			MatchTypeBase rules = StartMatch(MatchType.LastManStanding);
			Player p1 = NewPlayer(1), p2 = NewPlayer(2), p3 = NewPlayer(3);
			int done = 0;
			MatchTypeBase.MatchTypeDoneEventHandler onDone = () => done++;
			MatchTypeBase.OnMatchTypeDone += onDone;
			try
			{
				Defeat(p3);
				Assert.Equal(0, done);
				Defeat(p1);
				Assert.Equal(1, done);
				Assert.Equal(new Dictionary<int, int> { { 0, 2 }, { 1, 1 }, { 2, 3 } }, rules.ReportRanking());
			}
			finally
			{
				MatchTypeBase.OnMatchTypeDone -= onDone;
			}
		}

		[Fact]
		public void ScoreAttackRanksByPointsWhenTheTimeRunsOutAndTiesShareARank()
		{
			MatchTypeBase rules = StartMatch(MatchType.ScoreAttack);
			Player p1 = NewPlayer(1), p2 = NewPlayer(2), p3 = NewPlayer(3);
			p1.Score = 2;
			p2.Score = 4;
			p3.Score = 2;
			Assert.True(rules.OnGameTimerFinished(null));
			Assert.Equal(new Dictionary<int, int> { { 0, 2 }, { 1, 1 }, { 2, 2 } }, rules.ReportRanking());
		}

		[Fact]
		public void RoundWinControllerRecordsEachRoundAndTheMatchIsWonAtTheRoundsToWin()
		{
			MatchTypeBase rules = StartMatch(MatchType.LastManStanding);
			MatchOptions.Rounds = 2;
			foreach (int loser in new[] { 2, 1, 2 })
			{
				Assert.False(RoundWinController.HasMatchBeenWon());
				rules.OnLoadedMatch();
				rules.OnBeginMatch();
				PlayerManager.ClearPlayers();
				Player p1 = NewPlayer(1), p2 = NewPlayer(2);
				Defeat(loser == 1 ? p1 : p2);
				RoundWinController.MatchFinished();
				Assert.Equal(new[] { 2 - loser }, RoundWinController.GetMostRecentRoundWinners());
				// A second report of the same round end (within three seconds) is not recorded.
				RoundWinController.MatchFinished();
				for (int frame = 0; frame < 200; frame++) Engine.RunFrame();
			}
			Assert.True(RoundWinController.HasMatchBeenWon());
			Assert.Equal(3, RoundWinController.GetCurrentRounds());
			Assert.Equal(2, RoundWinController.GetRoundsWon(0));
			Assert.Equal(1, RoundWinController.GetRoundsWon(1));
			Assert.Equal(1, RoundWinController.GetRankings()[0]);
			Assert.Equal(2, RoundWinController.GetRankings()[1]);
		}
	}
}
