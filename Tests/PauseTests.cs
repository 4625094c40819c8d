using Xunit;

namespace Tests
{
	public class PauseTests
	{
		[Fact]
		public void PauseResumesRestartsAfterConfirmingQuitsToTheTitleAndTheOverlayPauses()
		{
			// A match with a minute's time limit. Pause and wait: the clock stands still; resume. Restart asks first:
			// no returns to the pause menu, yes starts the match over. The Steam overlay pauses it; resume. Quit: yes, and
			// the title shows without the match's HUD.
			string script = VersusMatchTests.ToMatch("1 DownArrow\n5\n1 DownArrow\n5\n1 RightArrow\n5\n") + "300\n" +
				"1 Escape\n5\nshow\n120\nshow\n1 Return\n120\nshow\n" +
				"1 Escape\n5\n1 DownArrow\n1\n1 Return\n5\nshow\n1 Return\n5\nshow\n1 Return\n5\n1 LeftArrow\n1\n1 Return\n400\n" +
				"overlay on\n5\nshow\noverlay off\n5\n1 Return\n60\n" +
				"1 Escape\n5\n1 UpArrow\n1\n1 Return\n5\nshow\n1 LeftArrow\n1\n1 Return\n60\nshow\nquit\n";
			var run = HostRun.Start(script);

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen",
				"PauseScreen", "GameScreen",
				"PauseScreen", "PauseConfirmation", "PauseScreen", "PauseConfirmation", "PreGameState", "GameScreen",
				"PauseScreen", "GameScreen",
				"PauseScreen", "PauseConfirmation", "PostGameState", "TitleScreen" }, VersusMatchTests.Screens(run.Output));
			string[] paused = VersusMatchTests.Shown(run.Output, 0);
			Assert.Equal(new[] { "Paused", "Resume *", "Restart", "Quit" }, paused[^4..]);
			Assert.Equal(paused, VersusMatchTests.Shown(run.Output, 1));
			Assert.NotEqual(paused[0], VersusMatchTests.Shown(run.Output, 2)[0]);
			Assert.Equal(new[] { "Are you sure you want to restart?", "Yes", "No *" }, VersusMatchTests.Shown(run.Output, 3)[^3..]);
			Assert.Equal(new[] { "Paused", "Resume", "Restart *", "Quit" }, VersusMatchTests.Shown(run.Output, 4)[^4..]);
			Assert.Equal(new[] { "Paused", "Resume *", "Restart", "Quit" }, VersusMatchTests.Shown(run.Output, 5)[^4..]);
			Assert.Equal(new[] { "Are you sure you want to quit?", "Yes", "No *" }, VersusMatchTests.Shown(run.Output, 6));
			Assert.Equal(new[] { "Versus *", "Challenge", "Options", "Credits" }, VersusMatchTests.Shown(run.Output, 7));
		}
	}
}
