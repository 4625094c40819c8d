using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class TitleMenuTests
	{
		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void OptionsChangedInTheMenuAreSavedAndTheNextStartShowsThemInTheChosenLanguage()
		{
			// Down twice to Options, in; next panel; screen effects off, down to the language and step it; back out.
			var run = HostRun.Start("600\n1 S\n1\n1 DownArrow\n1\n1 Return\n30\n1 Tab\n1\n1 S\n1\n1 Return\n1\n" +
				"1 S\n1\n1 S\n1\n1 RightArrow\n1\nshow\n1 Escape\n30\nshow\nquit\n");
			Assert.Contains("Effets d'écran [off]", Shown(run.Output, 0));
			Assert.Contains("French *", Shown(run.Output, 0));
			Assert.Contains("Options *", Shown(run.Output, 1));
			Assert.Contains("<AllowScreenEffects>false</AllowScreenEffects>", File.ReadAllText(Path.Combine(run.DataPath, "save.xml")));

			var next = HostRun.Start("600\n1 S\n1\n1 S\n1\n1 Return\n30\nshow\n1 Tab\n1\nshow\nquit\n", run.DataPath);
			Assert.Contains("Pause autorisée [on] *", Shown(next.Output, 0));
			Assert.Equal(new[] { "Plein écran [on] *", "Effets d'écran [off]", "XInput [on]", "Langue", "French" }, Shown(next.Output, 1));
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
