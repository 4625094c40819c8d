using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ModeSelectTests
	{
		private static string[] Shown(string output, int index)
		{
			var blocks = output.Split("show: ").Skip(1).ToArray();
			return blocks[index].Split('\n').Where(l => l.StartsWith("label: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		[Fact]
		public void TheCarouselTurnsOpensAMatchTypesOptionsAndGoesOnToPlayerSelect()
		{
			// Versus; right to score attack, into its options; down to the score to win and step it; continue.
			// Back from player select finds the options as they were; back closes them, back again leaves for the title.
			var run = HostRun.Start("600\n1 Return\n40\nshow\n1 RightArrow\n40\nshow\n1 Return\n40\nshow\n1 DownArrow\n5\n1 RightArrow\n5\nshow\n" +
				"1 Return\n40\n1 Escape\n40\nshow\n1 Escape\n40\nshow\n1 Escape\n40\nquit\n");
			var screens = run.Output.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(3).Select(l => l.Trim()).ToArray();
			Assert.Equal(new[] { "screen: ModeSelect", "screen: PlayerSelect", "screen: ModeSelect", "screen: TitleScreen" }, screens);
			Assert.Equal(new[] { "Last man standing" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "Score attack" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "Score attack", "Rounds *", "1 *", "Score to win", "10", "Time limit", "Off" }, Shown(run.Output, 2));
			Assert.Equal(new[] { "Score attack", "Rounds", "1", "Score to win *", "15 *", "Time limit", "Off" }, Shown(run.Output, 3));
			Assert.Equal(Shown(run.Output, 3), Shown(run.Output, 4));
			Assert.Equal(new[] { "Score attack" }, Shown(run.Output, 5));
		}

		[Fact]
		public void ALockedIconShowsItsLockAndCannotBeChosen()
		{
			var carousel = new GameObject("Carousel");
			var nodes = new[] { new GameObject("Left").transform, new GameObject("Right").transform };
			nodes[1].position = new Vector3(10f, 0f, 0f);
			var selector = Scene.Add<CarouselSelector>(carousel, "_Path", Scene.Add<PathRoot>(new GameObject("Path"), "_PathNodes", nodes));
			var icon = new GameObject("HeartDrop");
			icon.transform.SetParent(carousel.transform, false);
			Scene.Add<UISprite>(icon);
			var lockIcon = new GameObject("Lock");
			lockIcon.transform.SetParent(icon.transform, false);
			lockIcon.SetActive(false);
			Scene.Add<DemoMenuItem>(icon, "_AllowedGameVersions", VersionType.Kiosk, "_LockIcon", Scene.Add<UISprite>(lockIcon));
			Scene.Add<ModeSelectTypeObject>(icon, "_MatchType", MatchType.HeartDrop);
			MatchOptions.CurrentMatchType = MatchType.LastManStanding;

			selector.Enter(false);
			Input.SetHeld(new[] { KeyCode.Return });
			Engine.RunFrame();
			selector.UpdateSelector(new[] { new KeyboardControl() });
			bool isLockShown = lockIcon.activeSelf, isOpened = selector.IsInOptionsSelection;
			Input.SetHeld(new KeyCode[0]);
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);

			Assert.True(isLockShown);
			Assert.False(isOpened);
			Assert.Equal(MatchType.LastManStanding, MatchOptions.CurrentMatchType);
		}
	}
}
