using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LevelSelectTests
	{
		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void TheChosenLevelLoadsAndItsMatchStartsAndBackReturnsToPlayerSelect()
		{
			// Last man standing with a time limit (its timer shows the level's name); two keyboards join and ready up.
			// Holding back leaves level select (and its release unreadies WASD, who readies again). The first world's
			// list, down to its second level, continue.
			var run = HostRun.Start("600\n1 Return\n40\n1 Return\n40\n1 DownArrow\n5\n1 DownArrow\n5\n1 RightArrow\n5\n1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
				"90 Escape\n30\n1 Space\n10\n1 Return\n60\n1 Return\n40\n1 DownArrow\n10\nshow\n1 Return\n400\nshow\nquit\n");
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(3).Select(l => l.Substring(8).Trim()).ToArray();
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen" }, screens);
			Assert.Equal(new[] { "Asteroids", "Asteroids", "Hazards *" }, Shown(run.Output, 0));
			Assert.Contains("Hazards", Shown(run.Output, 1));
		}

		[Fact]
		public void AFadeOutSoonAfterAFadeInStaysCovered()
		{
			System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", HostRun.NewDataFolder());
			InProcessGame.Boot();
			var fade = SingletonBase<TransitionEffectScreen>.Instance;

			// A level is shown, and a second later left again: the cover is up past the time the fade in turns it off.
			fade.FadeIn();
			InProcessGame.Frames(60);
			fade.FadeOut();
			InProcessGame.Frames(60);
			bool isCovered = fade.GetComponent<UITexture>().enabled;
			InProcessGame.LeaveMatch();

			Assert.True(isCovered);
		}

		[Fact]
		public void RandomLevelsStayInTheListAndNeverRepeatBackToBack()
		{
			Engine.RegisterScene("LevelManagers", () => Levels.AddManagers(null));
			Engine.LoadScene("LevelManagers", false);

			var picks = Enumerable.Range(0, 50).Select(i => RandomLevelSelector.GetNextRandomLevel().SceneName).ToArray();
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);

			var listed = Levels.VersusLevels().Select(level => level.SceneName).ToArray();
			Assert.All(picks, pick => Assert.Contains(pick, listed));
			Assert.All(picks.Zip(picks.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
			Assert.True(picks.Distinct().Count() > 2);
		}
	}
}
