using System;
using System.Reflection;
using UnityEngine;

namespace Tests
{
	/// <summary>The game booted in this test process as the Host boots it, for tests of the rules under a match.</summary>
	internal static class InProcessGame
	{
		public static void Frames(int count, params KeyCode[] keys)
		{
			for (int i = 0; i < count; i++)
			{
				Input.SetHeld(keys);
				Engine.RunFrame();
			}
		}

		/// <summary>MainScene booted to the title, with the data folder that GAME_DATA_PATH names.</summary>
		public static void Boot()
		{
			Engine.RegisterScene("MainScene", MainScene.Build);
			Engine.LoadScene("MainScene", false);
			Frames(600);
		}

		/// <summary>
		/// MainScene booted to the title, the level loaded and made current, the match type chosen; the two keyboard
		/// controls (WASD, arrows) joined in slots 0 and 1 with their colours, as player select leaves them.
		/// </summary>
		public static void JoinKeyboardPlayers(string level, MatchType matchType)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", HostRun.NewDataFolder());
			Levels.Register();
			Boot();
			Engine.LoadScene(level, true);
			LevelManager.Instance.CurrentLevel = UnityEngine.Object.FindObjectOfType<Level>();
			MatchTypeController.ChangeMatchType(matchType);
			for (int slot = 0; slot < 2; slot++)
			{
				PlayerControlManager.AddNewPlayerControl(PlayerControlManager.PossiblePlayerControls[slot], slot);
				PlayerSettingsContainer.GetPlayerSettings(slot)._Color = new PlayerColors(Color.red, Color.white, Color.white);
			}
		}

		/// <summary>The player, still, its head at the position and pointing right (or left); the body follows at the next step.</summary>
		public static void Place(Player player, Vector3 headPosition, bool pointingLeft = false)
		{
			Transform head = player.PlayerSections[0].transform;
			head.rotation = Quaternion.Euler(0f, 0f, pointingLeft ? 180f : 0f);
			head.position = headPosition;
			foreach (GameObject section in player.PlayerSections)
			{
				section.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
		}

		/// <summary>The players spawned, let go and playing, as PreGameState and GameScreen leave them.</summary>
		public static (Player, Player) SpawnAndPlay()
		{
			MatchTypeController.CurrentMatchType.OnLoadedMatch();
			PlayerManager.Spawn();
			Frames(2);
			MatchTypeController.CurrentMatchType.OnBeginMatch();
			PlayerManager.SetAllPlayersKinematic(false);
			return (PlayerManager.ActivePlayers[0], PlayerManager.ActivePlayers[1]);
		}

		/// <summary>
		/// The match (or the booted game) is left: its rules stop, the players, controls and settings are cleared and the scene is emptied.
		/// GameScreen registers on PlayerManager's events once, at the boot, and never lets go (the process ends with the
		/// game); its handlers are let go here with the scene, so later tests in this process don't call into it.
		/// </summary>
		public static void LeaveMatch()
		{
			if (MatchTypeController.CurrentMatchType != null) MatchTypeController.CurrentMatchType.Reset();
			MatchTypeController.ChangeMatchType(MatchType.LastManStanding);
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
	}
}
