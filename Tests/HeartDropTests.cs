using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class HeartDropTests : IDisposable
	{
		/// <summary>
		/// From the title: versus, right to heart drop and through its options, both keyboards join and ready up, the
		/// heart drop level (the third of the first world), and the players fall to the floor after the countdown.
		/// </summary>
		private const string ToHeartDrop = "600\n1 Return\n40\n1 RightArrow\n40\n1 RightArrow\n40\n1 RightArrow\n40\n1 Return\n40\n1 Return\n40\n" +
			"1 W\n10\n1 UpArrow\n10\n1 Space\n10\n1 Space\n10\n1 Return\n10\n1 Return\n10\n1 Space\n60\n" +
			"1 Return\n40\n1 DownArrow\n5\n1 DownArrow\n5\n1 Return\n60\n200\n";

		[Fact]
		public void TheMouseDropsHeartsThatScoreForTheNarwhalsWhenCaughtAndForTheGamepadWhenTheyRunOut()
		{
			// A short charge (one point) dropped in front of P1, who flies through it with the tusk; a click let go at
			// once (cancelled); then four full charges (three points each) dropped away from the narwhals run out, and
			// the gamepad side reaches its ten points. The results, then their menu.
			var run = HostRun.Start(ToHeartDrop + "mouse 600 240\n60 Mouse0\n90\nshow\n120 W\nshow\n" +
				"mouse 140 600\n1 Mouse0\n30\n200 Mouse0\n320\nshow\n200 Mouse0\n1\n200 Mouse0\n1\n200 Mouse0\n700\nshow\n1 Return\n60\nshow\nquit\n");
			Assert.Equal(new[] { "ModeSelect", "PlayerSelect", "LevelSelect", "PreGameState", "GameScreen", "HeartDropScoreScreen", "ScoreScreenMenu" },
				VersusMatchTests.Screens(run.Output));
			Assert.DoesNotContain("Exception", run.Output);
			Assert.Equal(new[] { "0", "/10", "0", "/10" }, VersusMatchTests.Shown(run.Output, 0));
			Assert.Equal(new[] { "0", "/10", "1", "/10" }, VersusMatchTests.Shown(run.Output, 1));
			Assert.Equal(new[] { "3", "/10", "1", "/10" }, VersusMatchTests.Shown(run.Output, 2));
			Assert.Equal(new[] { "Points", "12", "Hearts", "4", "Points", "1", "Hearts", "1", "Results" }, VersusMatchTests.Shown(run.Output, 3));
			Assert.Equal(new[] { "Rematch *", "Level select", "Player select", "Title" }, VersusMatchTests.Shown(run.Output, 4));
		}

		// ---- in-process: the heart drop level under a camera, with the score controller, its round being played ----

		/// <summary>A touch that the test holds and lets go.</summary>
		private class Touch : IHeartDropControl
		{
			public bool IsDown;
			private bool _WasDown;
			public Vector3 Position = new Vector3(1200f, 700f, 0f);

			public Vector3 GetTouchPosition() { return Position; }
			public bool GetTouchDown() { return IsDown && !_WasDown; }
			public bool GetTouchUp() { return !IsDown && _WasDown; }
			public void EndFrame() { _WasDown = IsDown; }
		}

		private readonly Touch _Touch = new Touch();

		private void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.RunFrame();
				_Touch.EndFrame();
			}
		}

		private MatchTypeBase StartRound()
		{
			Engine.RegisterScene("HeartDropTest", () =>
			{
				var camera = Scene.Obj("Main Camera");
				camera.tag = "MainCamera";
				camera.transform.position = new Vector3(0f, 0f, -10f);
				Scene.Add<Camera>(camera, "orthographic", true, "orthographicSize", 5.4f);
				Scene.Add<LevelManager>(Scene.Obj("LevelManager"));
				Scene.Add<HeartDropScoreController>(Scene.Obj("HeartDropScoreController"));
			});
			Engine.LoadScene("HeartDropTest", false);
			Levels.Register();
			Engine.LoadScene(Levels.HeartDropScene, true);
			LevelManager.Instance.CurrentLevel = UnityEngine.Object.FindObjectOfType<Level>();
			PlayerControlManager.HeartDropControl = _Touch;
			MatchTypeController.ChangeMatchType(MatchType.HeartDrop);
			MatchTypeBase rules = MatchTypeController.CurrentMatchType;
			rules.OnLoadedMatch();
			rules.OnBeginMatch();
			Frames(1);
			return rules;
		}

		private static HeartDropObject Heart()
		{
			return UnityEngine.Object.FindObjectOfType<HeartDropObject>();
		}

		private static int PowerLeft()
		{
			var power = UnityEngine.Object.FindObjectOfType<HeartDropPowerController>();
			return (int)typeof(HeartDropPowerController).GetField("_PowerLeft", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(power);
		}

		public void Dispose()
		{
			MatchTypeController.CurrentMatchType.Reset();
			MatchTypeController.ChangeMatchType(MatchType.LastManStanding);
			PlayerControlManager.HeartDropControl = null;
			Engine.RegisterScene("Empty", () => { });
			Engine.LoadScene("Empty", false);
		}

		[Fact]
		public void AChargeLetGoBeforeItCanSpawnIsRemovedAndOneCancelledAtTheEndOfTheRoundGivesItsPointsBack()
		{
			MatchTypeBase rules = StartRound();
			int power = PowerLeft();
			_Touch.IsDown = true;
			Frames(10);
			_Touch.IsDown = false;
			Frames(10);
			bool isEarlyHeartGone = Heart() == null;

			// Past the half second, the heart has taken the first tier (one point); then the round is decided.
			_Touch.IsDown = true;
			Frames(40);
			int charging = PowerLeft();
			rules.IsDone = true;
			Frames(10);

			Assert.True(isEarlyHeartGone);
			Assert.Null(Heart());
			// The tier's point comes out of the pool while the heart charges, and back when it is cancelled.
			Assert.Equal(power - 1, charging);
			Assert.Equal(power, PowerLeft());
			Assert.Equal(0, rules.PrimaryScoreVariable.GetValue(0));
		}

		[Fact]
		public void EachSidesPointsCountForItsIndexAndTheFirstToItsMaximumWinsTheRound()
		{
			MatchTypeBase rules = StartRound();
			var score = UnityEngine.Object.FindObjectOfType<HeartDropScoreController>();
			int done = 0;
			MatchTypeBase.MatchTypeDoneEventHandler onDone = () => done++;
			MatchTypeBase.OnMatchTypeDone += onDone;
			try
			{
				score.IncreasePoints(HeartDropPlayerPointType.Narwhal, 2);
				score.IncreasePoints(HeartDropPlayerPointType.Gamepad, 3);
				score.IncreasePoints(HeartDropPlayerPointType.Narwhal, 3);
				Assert.Equal(0, done);
				score.IncreasePoints(HeartDropPlayerPointType.Narwhal, 5);
				score.IncreasePoints(HeartDropPlayerPointType.Gamepad, 3);
			}
			finally
			{
				MatchTypeBase.OnMatchTypeDone -= onDone;
			}

			Assert.Equal(1, done);
			Assert.Equal(3, rules.PrimaryScoreVariable.GetValue(0));
			Assert.Equal(10, rules.PrimaryScoreVariable.GetValue(1));
			Assert.Equal(1, rules.SecondaryScoreVariable.GetValue(0));
			Assert.Equal(3, rules.SecondaryScoreVariable.GetValue(1));
			Assert.Equal(new Dictionary<int, int> { { 0, 2 }, { 1, 1 } }, rules.ReportRanking());
		}
	}
}
