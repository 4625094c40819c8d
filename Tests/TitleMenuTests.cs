/*
 * Drives the title menus, both through HostRun key scripts and through in-process boots. The tests
 * check that option changes show at once, are written to save.xml and come back on the next start,
 * and that the credits return to the title. A show line in a script prints a block of output that
 * the helpers read back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleMenuTests
	{
		/// <summary>
		/// Splits the output at each "show: " marker and drops the text before the first one, so
		/// index 0 is the first show. It returns that block's label lines with the prefix cut off.
		/// </summary>
		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void OptionsChangedInTheMenuAreSavedAndTheNextStartShowsThemInTheChosenLanguage()
		{
			// Down twice to Options, in; next panel; screen effects off, down to the language and step it; back out; in and out again.
			var run = HostRun.Start("600\n1 S\n1\n1 DownArrow\n1\n1 Return\n30\n1 Tab\n1\n1 S\n1\n1 Return\n1\n" +
				"1 S\n1\n1 S\n1\n1 RightArrow\n1\nshow\n1 Escape\n30\nshow\n1 Return\n30\n1 Escape\n30\nshow\nquit\n");
			Assert.Contains("Effets d'écran [off]", Shown(run.Output, 0));
			Assert.Contains("French *", Shown(run.Output, 0));
			Assert.Contains("Options *", Shown(run.Output, 1));
			// The options' back button works again on their second visit.
			Assert.StartsWith("TitleScreen", run.Output.Split("show: ")[3]);
			Assert.Contains("<AllowScreenEffects>false</AllowScreenEffects>", File.ReadAllText(Path.Combine(run.DataPath, "save.xml")));

			// Starts again on the same data folder, so the save written by the first run is
			// loaded, and the labels now come out in French.
			var next = HostRun.Start("600\n1 S\n1\n1 S\n1\n1 Return\n30\nshow\n1 Tab\n1\nshow\nquit\n", run.DataPath);
			Assert.Contains("Pause autorisée [on] *", Shown(next.Output, 0));
			Assert.Equal(new[] { "Plein écran [on] *", "Effets d'écran [off]", "XInput [on]", "Langue", "French" }, Shown(next.Output, 1));
		}

		[Fact]
		public void TheScreenEffectsFollowTheToggleAtOnceAndAtTheNextStart()
		{
			// A fresh data folder, so this boot finds no save, and both effects start enabled.
			System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", HostRun.NewDataFolder());
			bool[] effects() => new[] { Object.FindObjectOfType<ScanlineScreenEffect>().enabled, Object.FindObjectOfType<DistortionEffect>().enabled };
			InProcessGame.Boot();
			var atBoot = effects();
			// Options, next panel, screen effects off, back out (which saves).
			foreach (var key in new[] { KeyCode.S, KeyCode.S, KeyCode.Return, KeyCode.Tab, KeyCode.S, KeyCode.Return, KeyCode.Escape })
			{
				InProcessGame.Frames(1, key);
				InProcessGame.Frames(30);
			}
			var toggledOff = effects();
			// Turns the effects back on by hand, so a false on the next boot can only come from
			// the saved setting.
			PostEffectController.SetEffectEnabled(true);
			InProcessGame.Boot();
			var nextStart = effects();
			InProcessGame.LeaveMatch();

			Assert.Equal(new[] { true, true }, atBoot);
			Assert.Equal(new[] { false, false }, toggledOff);
			Assert.Equal(new[] { false, false }, nextStart);
		}

		[Fact]
		public void CreditsReturnToTheTitleAtTheEndOrOnBack()
		{
			var run = HostRun.Start("600\n1 UpArrow\n1\n1 Return\n30\nshow\n300\nshow\n1 Return\n30\n1 Escape\n30\nshow\nquit\n");
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(2).Select(l => l.Trim()).ToArray();
			Assert.Equal(new[] { "screen: TitleScreen", "screen: CreditsScreen", "screen: TitleScreen", "screen: CreditsScreen", "screen: TitleScreen" }, screens);
			Assert.Equal(new[] { "Credits" }, Shown(run.Output, 0));
			Assert.Contains("Credits *", Shown(run.Output, 2));
		}
	}
}
