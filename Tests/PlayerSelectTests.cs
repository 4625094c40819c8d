using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerSelectTests
	{
		/// <summary>Boot, versus, open last man standing's options and continue to player select.</summary>
		private const string ToPlayerSelect = "600\n1 Return\n40\n1 Return\n40\n1 Return\n40\n";

		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void TwoKeyboardsJoinDressReadyUpAndGoOnToLevelSelect()
		{
			// W and Up join; WASD opens its costume panel, steps its colour, goes down to the head and steps it, readies;
			// the arrows look at their controls and back, then ready up; WASD's start goes on.
			var run = HostRun.Start(ToPlayerSelect + "1 W\n10\n1 UpArrow\n10\nshow\n1 Space\n10\n1 D\n10\n1 S\n10\n1 D\n10\nshow\n1 Space\n10\n" +
				"1 L\n10\nshow\n1 L\n10\n1 Return\n10\n1 Return\n10\nshow\n1 Space\n40\nquit\n");
			Assert.Equal(new[] { "P1 joined", "P2 joined", "P3 press to join", "P4 press to join" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "Colour", "Top Hat *", "None", "P2 joined", "P3 press to join", "P4 press to join" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "P1 ready", "Up fly, Left Right turn, Down taunt", "P3 press to join", "P4 press to join" }, Shown(run.Output, 2));
			Assert.Equal(new[] { "P1 ready", "P2 ready", "P3 press to join", "P4 press to join", "All ready" }, Shown(run.Output, 3));
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(3).Select(l => l.Trim()).ToArray();
			Assert.Equal(new[] { "screen: ModeSelect", "screen: PlayerSelect", "screen: LevelSelect" }, screens);
		}

		[Fact]
		public void TheMatchStartsOnlyWithTwoPlayersNotAllOnOneTeam()
		{
			// Space with nobody joined turns team play on. WASD joins and readies alone; its start does nothing. The arrows
			// join the same (first) team and ready up: still no start. They unready, change team and ready: the match can start.
			var run = HostRun.Start(ToPlayerSelect + "1 Space\n10\n1 W\n10\n1 Space\n10\n1 Space\n10\n1 Space\n10\nshow\n" +
				"1 UpArrow\n10\n1 Return\n10\n1 Return\n10\n1 Space\n10\nshow\n1 Backspace\n10\n1 RightArrow\n10\n1 Return\n10\nshow\n1 Return\n40\nquit\n");
			Assert.Equal(new[] { "P1 ready", "P2 press to join", "P3 press to join", "P4 press to join" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "P1 ready", "P2 ready", "P3 press to join", "P4 press to join" }, Shown(run.Output, 1));
			Assert.Contains("All ready", Shown(run.Output, 2));
			Assert.DoesNotContain("screen: LevelSelect", run.Output.Split("show: ")[2]);
			Assert.Contains("screen: LevelSelect", run.Output.Split("show: ")[3]);
		}

		[Fact]
		public void AGamepadJoinsWithAComputerPlayerAndItsDetachLocksTheScreen()
		{
			// The pad joins, shows its controls and back, adds a computer player, dresses and readies; then it is unplugged.
			var run = HostRun.Start("attach pad1\n" + ToPlayerSelect + "1 pad1.Action1\n10\n1 pad1.Action4\n10\nshow\n1 pad1.Action4\n10\n" +
				"1 pad1.RightBumper\n10\n1 pad1.Action1\n10\n1 pad1.DPadRight\n10\nshow\n1 pad1.Action1\n10\nshow\ndetach pad1\n10\n1 W\n10\nshow\nquit\n");
			Assert.Equal(new[] { "A fly, stick turn, X taunt", "P2 press to join", "P3 press to join", "P4 press to join" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "Colour *", "None", "None", "P2 CPU", "P3 press to join", "P4 press to join" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "P1 ready", "P2 CPU", "P3 press to join", "P4 press to join", "All ready" }, Shown(run.Output, 2));
			Assert.Equal(new[] { "P1 ready", "P2 CPU", "P3 press to join", "P4 press to join", "All ready", "Controller disconnected" }, Shown(run.Output, 3));
		}

		[Fact]
		public void NoTwoPlayersHoldOneColour()
		{
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			Scene.Add<SFXManager>(new GameObject("SFXManager"));
			var rows = new PlayerSelectColor[2];
			for (int i = 0; i < rows.Length; i++)
			{
				var slot = Scene.Obj("Slot" + i, null, false);
				Scene.Add<PlayerReadyUp>(slot, "_PlayerIndex", i);
				rows[i] = Scene.Add<PlayerSelectColor>(Scene.Obj("Color", slot));
				slot.SetActive(true);
			}

			var colours = new System.Collections.Generic.List<PlayerColors[]>();
			foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.LeftArrow, KeyCode.LeftArrow })
			{
				rows[0].SendMessage("OnSelect", KeyCode.RightArrow);
				rows[1].SendMessage("OnSelect", key);
				colours.Add(new[] { PlayerSettingsContainer.GetPlayerSettings(0)._Color, PlayerSettingsContainer.GetPlayerSettings(1)._Color });
			}
			int taken = PlayerColorContainer.GetPlayerSelectColors().Count;
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);

			Assert.All(colours, pair => Assert.True(pair[0] != null && pair[1] != null && pair[0] != pair[1]));
			Assert.Equal(2, taken);
		}
	}
}
