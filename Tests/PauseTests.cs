using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.VersusMatchTests;

namespace Tests
{
	public class PauseTests
	{
		[Fact]
		public void PauseFreezesTheMatchConfirmsQuitAndRestartRestartsAChallengeRunAndDoesNothingWhenNotAllowed()
		{
			// A match with a minute's time limit, looked at in the countdown. P1 flies; pause and wait: nothing moves, the
			// clock stands still; resume. Quit asks first: no returns to the pause menu; restart, yes, starts the round over.
			// The Steam overlay pauses it; resume. Quit, yes: the title, without the match's HUD.
			string versus = ToMatch(LastManStanding, "1 DownArrow\n5\n1 DownArrow\n5\n1 RightArrow\n5\n") + "100\nshow\n160\n" +
				"30 W\n1 Escape\n5\nshow\n120\nshow\n1 Return\n60\nshow\n" +
				"1 Escape\n5\n1 UpArrow\n1\n1 Return\n5\nshow\n1 Return\n5\nshow\n1 UpArrow\n1\n1 Return\n5\n1 LeftArrow\n1\n1 Return\n100\nshow\n300\n" +
				"overlay on\n5\nshow\noverlay off\n5\n1 Return\n60\n" +
				"1 Escape\n5\n1 UpArrow\n1\n1 Return\n5\n1 LeftArrow\n1\n1 Return\n60\nshow\n";
			// A challenge run, looked at in the countdown: pause, restart (no question in challenge mode); pause, quit, no,
			// restart: the countdown without the old run's clock; then quit, yes: the menus without the run's clock.
			string toRun = "1 Return\n40\n1 Return\n40\n1 Return\n40\n1 Return\n";
			string challenge = "1 DownArrow\n5\n" + toRun + "100\nshow\n100\n100 W\n1 Escape\n5\nshow\n1 DownArrow\n1\n1 Return\n60\nshow\n" +
				"240\n100 W\n1 Escape\n5\n1 UpArrow\n1\n1 Return\n5\n1 Return\n5\n1 UpArrow\n1\n1 Return\n60\nshow\n" +
				"240\n100 W\n1 Escape\n5\n1 UpArrow\n1\n1 Return\n5\n1 LeftArrow\n1\n1 Return\n60\n";
			// Options: allow pause off. Another run: the pause button does nothing.
			string notAllowed = "1 DownArrow\n5\n1 Return\n30\n1 Return\n1\nshow\n1 Escape\n30\n1 UpArrow\n5\n" + toRun + "200\n100 W\n1 Escape\n5\nshow\n";
			var run = HostRun.Start(versus + challenge + notAllowed + "quit\n");

			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen",
				"PauseScreen", "GameScreen",
				"PauseScreen", "PauseConfirmation", "PauseScreen", "PauseConfirmation", "PreGameState", "GameScreen",
				"PauseScreen", "GameScreen",
				"PauseScreen", "PauseConfirmation", "PostGameState", "TitleScreen",
				"ChallengeLevelSelect", "ChallengePreGameState", "ChallengePlayScreen", "PauseScreen", "ChallengePreGameState",
				"ChallengePlayScreen", "PauseScreen", "PauseConfirmation", "PauseScreen", "ChallengePreGameState",
				"ChallengePlayScreen", "PauseScreen", "PauseConfirmation", "PostGameState", "TitleScreen",
				"OptionsScreen", "TitleScreen", "ChallengeLevelSelect", "ChallengePreGameState", "ChallengePlayScreen" }, Screens(run.Output));
			string[] paused = Shown(run.Output, 1);
			Assert.Equal(new[] { "Paused", "Resume *", "Restart", "Quit" }, paused[^4..]);
			Assert.Equal(paused, Shown(run.Output, 2));
			Assert.Equal(Players(run.Output, 1), Players(run.Output, 2));
			Assert.NotEqual(paused[0], Shown(run.Output, 3)[0]);
			Assert.NotEqual(Players(run.Output, 2), Players(run.Output, 3));
			Assert.Equal(new[] { "Are you sure you want to quit?", "Yes", "No *" }, Shown(run.Output, 4));
			Assert.Equal(new[] { "Paused", "Resume", "Restart", "Quit *" }, Shown(run.Output, 5));
			Assert.Equal(Players(run.Output, 0), Players(run.Output, 6));
			Assert.Equal(new[] { "Paused", "Resume *", "Restart", "Quit" }, Shown(run.Output, 7)[^4..]);
			Assert.Equal(new[] { "Versus *", "Challenge", "Options", "Credits" }, Shown(run.Output, 8));

			Assert.Equal(new[] { "Paused", "Resume *", "Restart", "Quit" }, Shown(run.Output, 10).Take(4));
			Assert.Equal(Players(run.Output, 9), Players(run.Output, 11));
			Assert.Equal(Players(run.Output, 9), Players(run.Output, 12));
			foreach (int noClock in new[] { 12, 13 })
				Assert.DoesNotContain(Shown(run.Output, noClock), label => System.Text.RegularExpressions.Regex.IsMatch(label, @"^\d\d:\d\d\.\d{3}$"));
			Assert.Contains("Allow pause [off] *", Shown(run.Output, 13));
			Assert.DoesNotContain("Paused", Shown(run.Output, 14));
		}

		[Fact]
		public void OnlyTheKeyboardsAndTheControlThatPausedDriveThePauseMenuAndInAChallengeTheRunnersToo()
		{
			// Two gamepads joined the match; the second paused it.
			PlayerControlManager.SetupPossiblePlayerControls();
			IPlayerControl[] keyboards = PlayerControlManager.GetKeyboardControls().ToArray();
			var pad1 = new GamepadControl(new InControl.XInputDevice("pad1"));
			var pad2 = new GamepadControl(new InControl.XInputDevice("pad2"));
			PlayerControlManager.AddNewPlayerControl(pad1, 0);
			PlayerControlManager.AddNewPlayerControl(pad2, 1);
			var options = new GameObject("PlayerOptions").AddComponent<PlayerOptions>();
			try
			{
				PlayerControlManager.CurrentPausedController = pad2;
				Assert.Equal(keyboards.Append(pad2), PlayerControlManager.GetCurrentPausedControllers());

				SingletonBase<PlayerOptions>.Instance.IsInChallengeMode = true;
				Assert.Equal(keyboards.Append(pad2).Append(pad1), PlayerControlManager.GetCurrentPausedControllers());
			}
			finally
			{
				SingletonBase<PlayerOptions>.Instance.IsInChallengeMode = false;
				PlayerControlManager.CurrentPausedController = null;
				PlayerControlManager.ClearPlayerControls();
				Object.DestroyImmediate(options.gameObject);
			}
		}
	}
}
