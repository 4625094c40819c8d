using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LevelSelectTests
	{
		private static void Frames(int count, params KeyCode[] keys)
		{
			for (int i = 0; i < count; i++)
			{
				Input.SetHeld(keys);
				Engine.RunFrame();
			}
		}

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

		/// <summary>Collects the states below it as it starts, as ScreenManager does.</summary>
		private class Screens : BaseStateManager
		{
			protected override void Start() { SetStates(GetComponentsInChildren<BaseState>(true)); }
		}

		private class PreviousScreen : BaseState { }

		/// <summary>
		/// Level select with the managers it calls, as MainScene holds them, and a level list of one level whose scene
		/// the build does not have.
		/// </summary>
		private static void BuildLevelSelectScene()
		{
			Scene.Add<Camera>(Scene.Obj("Main Camera")).tag = "MainCamera";
			var transition = Scene.Obj("TransitionEffectScreen");
			Scene.Add<UITexture>(transition);
			Scene.Add<TransitionEffectScreen>(transition, "timeToTransition", 0.5f, "loadingObject", Scene.Obj("Loading", transition));
			Scene.Add<SFXManager>(Scene.Obj("SFXManager"));
			Scene.Add<MusicPlayer>(Scene.Obj("MusicPlayer"));
			Scene.Add<BackgroundManager>(Scene.Obj("BackgroundManager"));
			var go = Scene.Obj("Screens");
			var screens = Scene.Add<Screens>(go);
			Levels.AddManagers(screens);
			var missing = Scene.Set(new LevelMetaInformation(), "_Title", "Asteroids", "_SceneName", "Versus_Missing", "_WorldCategory", 1,
				"_MatchType", MatchOptions.CurrentMatchType, "_AllowedGameVersions", VersionType.Full, "_Platforms", CustomRuntimePlatforms.Standalone);
			Scene.Set(UnityEngine.Object.FindObjectOfType<LevelManager>(), "_LevelInformation", new[] { missing });
			var previous = Scene.Add<PreviousScreen>(Scene.Obj("Previous", go));
			Levels.BuildLevelSelect(go, previous);
		}

		[Fact]
		public void ALevelThatCannotLoadIsLoggedAndTheScreenStays()
		{
			Localization.Initialize();
			PlayerControlManager.SetupPossiblePlayerControls();
			PlayerControlManager.ClearPlayerControls();
			PlayerControlManager.AddNewPlayerControl(PlayerControlManager.PossiblePlayerControls[1], -1);
			Engine.RegisterScene("LevelSelect", BuildLevelSelectScene);
			Engine.LoadScene("LevelSelect", false);
			var screens = UnityEngine.Object.FindObjectOfType<Screens>();
			Frames(1);
			screens.ChangeState<LevelSelect>();
			Frames(60);
			var log = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(log);
			try
			{
				// The first world's list, then its only level.
				Frames(1, KeyCode.Return);
				Frames(40);
				Frames(1, KeyCode.Return);
				Frames(120);
			}
			finally
			{
				Console.SetOut(console);
			}

			Assert.Equal("LevelSelect", screens.GetCurrentStateName());
			Assert.Null(LevelManager.Instance.CurrentLevel);
			Assert.Contains("LevelLoader: the level 'Versus_Missing' could not be loaded", log.ToString());
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);
		}
	}
}
