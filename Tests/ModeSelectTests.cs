using System;
using System.Collections.Generic;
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

		private static void Frames(int count)
		{
			Input.SetHeld(new KeyCode[0]);
			for (int i = 0; i < count; i++) Engine.RunFrame();
		}

		private static void ClearScene()
		{
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);
		}

		[Fact]
		public void ScoreAttacksScoreToWinStepsUpAndTheFollowingMatchPlaysToIt()
		{
			// Versus, right to score attack, into its options; step the rounds up, down to the score to win, step it up;
			// continue. Back from player select finds the options open, back closes them. Last man standing's options show
			// the shared rounds as stepped; back, right, back again leaves for the title. Versus again finds score attack
			// and its options as they were: on to a match of two keyboards; P1 flies into P2's heart.
			var run = HostRun.Start("600\n1 Return\n40\n1 RightArrow\n40\n1 Return\n40\n1 RightArrow\n5\n1 DownArrow\n5\n1 RightArrow\n5\nshow\n" +
				"1 Return\n40\n1 Escape\n40\n1 Escape\n40\nshow\n1 LeftArrow\n40\n1 Return\n40\nshow\n1 Escape\n40\n1 RightArrow\n40\n" +
				"1 Escape\n40\n1 Return\n40\n1 Return\n40\nshow\n1 Return\n40\n" +
				"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n1 Return\n40\n1 Return\n60\n400 W\nshow\nquit\n");
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "ModeSelect", "TitleScreen", "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState",
				"GameScreen" }, VersusMatchTests.Screens(run.Output));
			Assert.Equal(new[] { "Score attack", "Rounds", "2", "Score to win *", "15 *", "Time limit", "Off" }, Shown(run.Output, 0));
			Assert.Equal(new[] { "Score attack" }, Shown(run.Output, 1));
			Assert.Equal(new[] { "Last man standing", "Rounds *", "2 *", "Lives", "3", "Time limit", "Off" }, Shown(run.Output, 2));
			Assert.Equal(Shown(run.Output, 0), Shown(run.Output, 3));
			Assert.Equal(new[] { "1", "/15", "1", "/15" }, Shown(run.Output, 4));
		}

		[Fact]
		public void TheCarouselWrapsRoundAtBothEnds()
		{
			var carousel = new GameObject("Carousel");
			var nodes = new[] { new GameObject("Left").transform, new GameObject("Right").transform };
			nodes[1].position = new Vector3(10f, 0f, 0f);
			var selector = Scene.Add<CarouselSelector>(carousel, "_Path", Scene.Add<PathRoot>(new GameObject("Path"), "_PathNodes", nodes));
			var titles = new GameObject[3];
			var sprites = new UISprite[3];
			for (int i = 0; i < titles.Length; i++)
			{
				var icon = Scene.Obj("Icon" + i, carousel);
				sprites[i] = Scene.Add<UISprite>(icon);
				titles[i] = Scene.Obj("Title", icon);
				Scene.Add<CarouselTitle>(titles[i]);
				Scene.Add<CarouselTypeSelectObject>(icon);
			}

			// The title shows on the selected icon only, which is drawn over the others; each turn waits for the carousel to
			// stop moving.
			selector.Enter(false);
			var selected = new List<int>();
			var onTop = new List<int>();
			foreach (var key in new[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.RightArrow })
			{
				Frames(30);
				selector.OnSelect(key);
				selected.Add(Array.FindIndex(titles, title => title.activeSelf));
				onTop.Add(Array.FindIndex(sprites, sprite => sprites.All(other => other == sprite || other.depth < sprite.depth)));
			}
			ClearScene();

			Assert.Equal(new[] { 2, 0, 1 }, selected);
			Assert.Equal(selected, onTop);
		}

		[Fact]
		public void AnOptionStepsRoundFromItsLastValueToItsFirstAndBack()
		{
			var item = Scene.Obj("TimeLimit");
			var value = Scene.Add<UILabel>(Scene.Obj("Value", item));
			var option = Scene.Add<MatchOptionSelector>(item, "_Option", MatchOptionSelector.OptionType.TimeLimit,
				"_Values", new[] { -1, 60, 120, 180, 300 }, "_ValueLabel", value);
			MatchOptions.GameTimeOption = 300;

			option.SendMessage("OnSelect", KeyCode.RightArrow);
			var pastLast = (MatchOptions.GameTimeOption, value.text);
			option.SendMessage("OnSelect", KeyCode.LeftArrow);
			var beforeFirst = (MatchOptions.GameTimeOption, value.text);
			MatchOptions.GameTimeOption = -1;
			ClearScene();

			Assert.Equal((-1, "Off"), pastLast);
			Assert.Equal((300, "300"), beforeFirst);
		}
	}
}
