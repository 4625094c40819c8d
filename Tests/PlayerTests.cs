using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerTests : IDisposable
	{
		/// <summary>A versus level for last man standing with 3 lives, the two keyboard players joined.</summary>
		private static void JoinKeyboardPlayers()
		{
			InProcessGame.JoinKeyboardPlayers("Versus_Magnus", MatchType.LastManStanding);
			MatchOptions.GameLives = 3;
		}

		public void Dispose()
		{
			InProcessGame.LeaveMatch();
		}

		[Fact]
		public void KeyboardPlayersPropelAndTurnAndATuskInAHeartCostsALife()
		{
			JoinKeyboardPlayers();
			var (first, second) = InProcessGame.SpawnAndPlay();
			Transform head = first.PlayerSections[0].transform;

			float startX = head.position.x;
			InProcessGame.Frames(60, KeyCode.W);
			float propelled = head.position.x - startX;
			InProcessGame.Frames(20, KeyCode.A);
			float afterLeft = head.right.y;
			InProcessGame.Frames(30, KeyCode.D);
			float afterRight = head.right.y;

			// The first player, still, three units left of the second one's heart and pointing at it.
			InProcessGame.Place(first, second.HeartSprite.transform.position + new Vector3(-3f, 0f, 0f));
			InProcessGame.Frames(30, KeyCode.W);

			Assert.True(propelled > 5f, "propelled " + propelled);
			Assert.True(afterLeft > 0.3f, "pointing " + afterLeft + " after a left turn");
			Assert.True(afterRight < afterLeft - 0.3f, "pointing " + afterRight + " after a right turn");
			Assert.Equal(2, second.Lives);
			Assert.Equal(3, first.Lives);
		}

		[Fact]
		public void ADefeatedPlayersHeartTakesNoMoreSpearHits()
		{
			// Last man standing with one life and a third (computer) player, so the match goes on after a defeat.
			JoinKeyboardPlayers();
			MatchOptions.GameLives = 1;
			PlayerControlManager.AddNewPlayerControl(new AIControl(), 2);
			PlayerSettingsContainer.GetPlayerSettings(2)._Color = new PlayerColors(Color.green, Color.white, Color.white);
			var (first, second) = InProcessGame.SpawnAndPlay();
			PlayerManager.ActivePlayers[2].GetComponent<AIPlayer>().enabled = false;
			int defeats = 0;
			second.PlayerDefeatedEvent += player => defeats++;

			// The first player, still, three units left of the second one's heart and pointing at it, propels into it;
			// once the heart's lockout and the invulnerability are over, it does so again into the dissolving player.
			for (int pass = 0; pass < 2; pass++)
			{
				InProcessGame.Place(first, second.HeartSprite.transform.position + new Vector3(-3f, 0f, 0f));
				InProcessGame.Frames(30, KeyCode.W);
				InProcessGame.Frames(90);
			}

			Assert.True(second.IsDefeated);
			Assert.Equal(1, defeats);
			Assert.Equal(1, MatchTypeController.CurrentMatchType.SecondaryScoreVariable.GetValue(0));
		}

		[Fact]
		public void TheCostumesChosenInPlayerSelectAreWornInTheMatch()
		{
			JoinKeyboardPlayers();
			PlayerSettingsContainer.SetCostume(0, new CostumeData(CostumePartType.Head, "Top Hat"), CostumePartType.Head);
			PlayerSettingsContainer.SetCostume(0, new CostumeData(CostumePartType.Body, "Cape"), CostumePartType.Body);

			// What PreGameState does on entering: the costume reset, then the players spawn.
			PlayerSettingsContainer.ResetCostumesIfNotInDemo();
			PlayerManager.Spawn();
			Transform player = PlayerManager.ActivePlayers[0].transform;

			Assert.True(player.Find("Head/Top Hat").gameObject.activeSelf);
			Assert.False(player.Find("Head/Crown").gameObject.activeSelf);
			Assert.True(player.Find("Body1/Cape").gameObject.activeSelf);
		}
	}
}
