using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class BootTests
	{
		[Fact]
		public void BootsToTheTitleAndWritesTheSave()
		{
			var first = HostRun.Start("600\nshow\nquit\n");
			var screens = first.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Select(l => l.Trim()).ToList();
			// The boot screens must appear in exactly this order, with none between them.
			Assert.Equal(new[] { "screen: Bootstate", "screen: TalbelixLogoController", "screen: TitleScreen" }, screens);
			Assert.Contains("show: TitleScreen", first.Output);
			foreach (var label in new[] { "Versus", "Challenge", "Options", "Credits" })
				Assert.Contains("label: " + label, first.Output);
			// Reaching the title leaves save.xml in the run's data folder.
			Assert.True(File.Exists(Path.Combine(first.DataPath, "save.xml")));
		}
	}
}
