using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerSelectTests
	{
		/// <summary>Boot, versus, open last man standing's options and continue to player select.</summary>
		private const string ToPlayerSelect = "600\n1 Return\n40\n1 Return\n40\n1 Return\n40\n";

		/// <summary>The labels of a `show`, and the colour named for each swatch (or arrow) in a player's colour.</summary>
		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ") || l.StartsWith("colour: "))
				.Select(l => l.StartsWith("label: ") ? l.Substring(7).Trim() : l.Trim()).ToArray();
		}

		[Fact]
		public void TwoKeyboardsAComputerAndAGamepadJoinDressReadyUpAndGoOnToLevelSelect()
		{
			// W, Up and the pad (plugged in after the boot) join (red, blue, green); P adds a computer player (yellow). The three open their costume
			// panels; WASD steps its colour right past the held ones to orange, goes down to the head and steps it (its
			// arrow shows in orange). All ready up, and WASD's start goes on.
			var run = HostRun.Start(ToPlayerSelect + "attach pad1\n1 W\n10\n1 UpArrow\n10\n1 pad1.Action1\n10\n1 P\n10\n" +
				"1 Space\n10\n1 Return\n10\n1 pad1.Action1\n10\n1 D\n10\n1 S\n10\n1 D\n10\nshow\n" +
				"1 Space\n10\n1 Return\n10\n1 pad1.Action1\n10\nshow\n1 Space\n40\nquit\n");
			Assert.Equal(new[] { "Colour", "colour: orange", "Top Hat *", "colour: orange", "None", "Colour *", "colour: blue", "None", "None",
				"Colour *", "colour: green", "None", "None", "P4 CPU", "colour: yellow" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "P1 ready", "P2 ready", "P3 ready", "P4 CPU", "colour: yellow", "All ready" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect" }, VersusMatchTests.Screens(run.Output));
		}

		[Fact]
		public void ALeavingPlayerFreesItsColourAndWithNobodyLeftBackClearsTheComputersAndReturnsToModeSelect()
		{
			// W and Up join (red, blue), P adds a computer (green). WASD leaves; the arrows open their costume panel and
			// step left onto the red it left (their left arrow shows it too). The arrows go back and leave; back returns to
			// mode select, and player select entered again is empty.
			var run = HostRun.Start(ToPlayerSelect + "1 W\n10\n1 UpArrow\n10\n1 P\n10\n1 Escape\n10\n1 Return\n10\n1 LeftArrow\n10\nshow\n" +
				"1 Backspace\n10\n1 Backspace\n10\n1 Escape\n40\n1 Return\n40\nshow\nquit\n");
			Assert.Equal(new[] { "P1 press to join", "Colour *", "colour: red", "colour: red", "None", "None", "P3 CPU", "colour: green", "P4 press to join" },
				Shown(run.Output, 0));
			Assert.Equal(new[] { "P1 press to join", "P2 press to join", "P3 press to join", "P4 press to join" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "ModeSelect", "PlayerSelect" }, VersusMatchTests.Screens(run.Output));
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
		public void AColourAnotherSlotHoldsIsSteppedOver()
		{
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			Scene.Add<SFXManager>(new GameObject("SFXManager"));
			var rows = new PlayerSelectColor[2];
			var swatches = new UISprite[2];
			for (int i = 0; i < rows.Length; i++)
			{
				var slot = Scene.Obj("Slot" + i, null, false);
				Scene.Add<PlayerReadyUp>(slot, "_PlayerIndex", i);
				var row = Scene.Obj("Color", slot);
				swatches[i] = Scene.Add<UISprite>(Scene.Obj("Swatch", row));
				rows[i] = Scene.Add<PlayerSelectColor>(row, "_ColorSprite", swatches[i]);
				slot.SetActive(true);
			}

			// Each slot takes the first free colour as it is shown; then P1 steps right, P2 right, P1 left.
			var colours = new List<string> { string.Join(" ", swatches.Select(VersusMenus.ColourName)) };
			foreach (var (row, key) in new[] { (0, KeyCode.RightArrow), (1, KeyCode.RightArrow), (0, KeyCode.LeftArrow) })
			{
				rows[row].SendMessage("OnSelect", key);
				colours.Add(string.Join(" ", swatches.Select(VersusMenus.ColourName)));
			}
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);

			Assert.Equal(new[] { "red blue", "green blue", "green yellow", "blue yellow" }, colours);
		}

		[Fact]
		public void ATeamShadeGivenBackWhileItsRowIsHiddenIsNotWornTwice()
		{
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			var rows = new PlayerSelectTeam[2];
			for (int i = 0; i < rows.Length; i++)
			{
				var slot = Scene.Obj("Slot" + i, null, false);
				Scene.Add<PlayerReadyUp>(slot, "_PlayerIndex", i);
				rows[i] = Scene.Add<PlayerSelectTeam>(Scene.Obj("Team", slot));
				slot.SetActive(true);
			}

			// P1 takes the first team's first shade; its row is hidden (as the costume state hides it), and P2 takes that
			// shade; P1's row is shown and set up again.
			rows[0].Setup();
			rows[0].gameObject.SetActive(false);
			rows[1].Setup();
			rows[0].gameObject.SetActive(true);
			rows[0].Setup();
			var shades = new[] { PlayerSettingsContainer.GetPlayerSettings(0)._Color, PlayerSettingsContainer.GetPlayerSettings(1)._Color };
			PlayerColorContainer.ReleaseAllColors();
			PlayerSettingsContainer.ResetAllSettings();
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);

			Assert.NotNull(shades[0]);
			Assert.NotSame(shades[0], shades[1]);
		}
	}
}
