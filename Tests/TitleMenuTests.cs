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
		public void OptionsChangeThroughTheMenuAreSavedAndShownOnTheNextStart()
		{
			// Down twice to Options, in; flip "Allow pause", step the ghost transparency, next panel, step the language, back out.
			var run = HostRun.Start("600\n1 S\n1\n1 DownArrow\n1\n1 Return\n30\n1 Return\n1\n1 S\n1\n1 S\n1\n1 S\n1\n1 D\n1\nshow\n" +
				"1 Tab\n1\n1 S\n1\n1 S\n1\n1 S\n1\n1 RightArrow\n1\nshow\n1 Escape\n30\nshow\nquit\n");
			Assert.Contains("screen: OptionsScreen", run.Output);
			var game = Shown(run.Output, 0);
			Assert.Contains("Allow pause [off]", game);
			Assert.Contains("60% *", game);
			Assert.DoesNotContain("Language", game);
			var display = Shown(run.Output, 1);
			Assert.Contains("French *", display);
			Assert.DoesNotContain("Allow pause [off]", display);
			Assert.Contains("Options *", Shown(run.Output, 2));
			Assert.Contains("<AllowPause>false</AllowPause>", File.ReadAllText(Path.Combine(run.DataPath, "save.xml")));

			var next = HostRun.Start("600\n1 S\n1\n1 S\n1\n1 Return\n30\nshow\n1 Tab\n1\nshow\nquit\n", run.DataPath);
			Assert.Contains("Allow pause [off] *", Shown(next.Output, 0));
			Assert.Contains("60%", Shown(next.Output, 0));
			Assert.Contains("French", Shown(next.Output, 1));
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
