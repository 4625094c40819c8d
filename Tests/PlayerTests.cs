using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerTests : IDisposable
	{
		private static void Frames(int count, params KeyCode[] keys)
		{
			for (int i = 0; i < count; i++)
			{
				Input.SetHeld(keys);
				Engine.RunFrame();
			}
		}

		/// <summary>
		/// MainScene booted and a versus level loaded for last man standing with 3 lives; the two keyboard controls
		/// (WASD, arrows) joined in slots 0 and 1 with their colours, as player select leaves them.
		/// </summary>
		private static void JoinKeyboardPlayers()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", HostRun.NewDataFolder());
			Engine.RegisterScene("MainScene", MainScene.Build);
			Levels.Register();
			Engine.LoadScene("MainScene", false);
			Frames(600);
			Engine.LoadScene("Versus_Magnus", true);
			LevelManager.Instance.CurrentLevel = UnityEngine.Object.FindObjectOfType<Level>();
			MatchTypeController.ChangeMatchType(MatchType.LastManStanding);
			MatchOptions.GameLives = 3;
			for (int slot = 0; slot < 2; slot++)
			{
				PlayerControlManager.AddNewPlayerControl(PlayerControlManager.PossiblePlayerControls[slot], slot);
				PlayerSettingsContainer.GetPlayerSettings(slot)._Color = new PlayerColors(Color.red, Color.white, Color.white);
			}
		}

		/// <summary>
		/// The match is left: its rules stop, the players, controls and settings are cleared and the scene is emptied.
		/// GameScreen registers on PlayerManager's events once, at the boot, and never lets go (the process ends with the
		/// game); its handlers are let go here with the scene, so later tests in this process don't call into it.
		/// </summary>
		public void Dispose()
		{
			MatchTypeController.CurrentMatchType.Reset();
			PlayerManager.ClearPlayers();
			PlayerControlManager.ClearPlayerControls();
			PlayerSettingsContainer.ResetAllSettings();
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);
			foreach (string name in new[] { "PlayerAdded", "PlayerRemoved" })
			{
				typeof(PlayerManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			}
		}

		[Fact]
		public void KeyboardPlayersPropelAndTurnAndATuskInAHeartCostsALife()
		{
			JoinKeyboardPlayers();
			MatchTypeController.CurrentMatchType.OnLoadedMatch();
			PlayerManager.Spawn();
			Frames(2);
			MatchTypeController.CurrentMatchType.OnBeginMatch();
			PlayerManager.SetAllPlayersKinematic(false);
			Player first = PlayerManager.ActivePlayers[0], second = PlayerManager.ActivePlayers[1];
			Transform head = first.PlayerSections[0].transform;

			float startX = head.position.x;
			Frames(60, KeyCode.W);
			float propelled = head.position.x - startX;
			Frames(20, KeyCode.A);
			float afterLeft = head.right.y;
			Frames(30, KeyCode.D);
			float afterRight = head.right.y;

			// The first player, still, three units left of the second one's heart and pointing at it.
			head.rotation = Quaternion.identity;
			head.position = second.HeartSprite.transform.position + new Vector3(-3f, 0f, 0f);
			foreach (GameObject section in first.PlayerSections)
			{
				section.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			Frames(30, KeyCode.W);

			Assert.True(propelled > 5f, "propelled " + propelled);
			Assert.True(afterLeft > 0.3f, "pointing " + afterLeft + " after a left turn");
			Assert.True(afterRight < afterLeft - 0.3f, "pointing " + afterRight + " after a right turn");
			Assert.Equal(2, second.Lives);
			Assert.Equal(3, first.Lives);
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
