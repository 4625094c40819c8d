using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class BootTests
	{
		[Fact]
		public void BootsToTheTitleThenReadsTheSaveOnTheNextStart()
		{
			var first = HostRun.Start("600\nshow\nquit\n");
			var screens = first.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Select(l => l.Trim()).ToList();
			Assert.Equal(new[] { "screen: Bootstate", "screen: TalbelixLogoController", "screen: TitleScreen" }, screens);
			Assert.Contains("show: TitleScreen", first.Output);
			foreach (var label in new[] { "Versus", "Challenge", "Options", "Credits" })
				Assert.Contains("label: " + label, first.Output);

			string save = Path.Combine(first.DataPath, "save.xml");
			Assert.True(File.Exists(save));
			File.WriteAllText(save, File.ReadAllText(save).Replace("<GhostAlpha>0.5</GhostAlpha>", "<GhostAlpha>0.25</GhostAlpha>"));

			var second = HostRun.Start("600\nquit\n", first.DataPath);
			Assert.Contains("screen: TitleScreen", second.Output);
			Assert.Contains("<GhostAlpha>0.25</GhostAlpha>", File.ReadAllText(save));
		}
	}
}
