/*
 * Runs BaseStateManager through a small subclass whose three states each log their lifecycle calls
 * into one shared list, so the tests can check when Enter, Exit, Suspended and Resumed run and in
 * what order. ChangeState takes effect only after Engine.RunFrame, while SuspendState and
 * ResumeState act at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StateManagerTests
	{
		/// <summary>
		/// Shared by every test in the class; Build clears it first, so each test sees only its own
		/// calls.
		/// </summary>
		private static readonly List<string> Calls = new List<string>();

		private class Recorder : BaseState
		{
			public override void Enter() { Calls.Add(GetType().Name + ".Enter"); }
			public override void Exit() { Calls.Add(GetType().Name + ".Exit"); }
			public override void Suspended() { Calls.Add(GetType().Name + ".Suspended"); }
			public override void Resumed() { Calls.Add(GetType().Name + ".Resumed"); }
		}

		private class StateA : Recorder { }
		private class StateB : Recorder { }
		private class StateC : Recorder { }

		private class Manager : BaseStateManager
		{
			public void Setup(params BaseState[] states) { SetStates(states); }
		}

		private static Manager Build()
		{
			Calls.Clear();
			var go = new GameObject("Manager");
			var manager = go.AddComponent<Manager>();
			manager.Setup(go.AddComponent<StateA>(), go.AddComponent<StateB>(), go.AddComponent<StateC>());
			return manager;
		}

		[Fact]
		public void ChangeWaitsForTheEndOfTheFrameAndIgnoresTheCurrentState()
		{
			var manager = Build();
			manager.ChangeState<StateA>();
			Assert.Empty(Calls);
			Engine.RunFrame();
			// Changing to the state already current, and to a name no state has, both add nothing,
			// so the log keeps only the one Enter.
			manager.ChangeState<StateA>();
			manager.ChangeState("Missing");
			Engine.RunFrame();
			Assert.Equal(new[] { "StateA.Enter" }, Calls);
			Assert.Equal("StateA", manager.GetCurrentStateName());
		}

		[Fact]
		public void SuspendAndResumeKeepTheSuspendedStateAlive()
		{
			var manager = Build();
			manager.ChangeState<StateA>();
			Engine.RunFrame();
			manager.SuspendState<StateB>();
			manager.ResumeState<StateA>();
			Assert.Equal(new[] { "StateA.Enter", "StateA.Suspended", "StateB.Enter", "StateB.Exit", "StateA.Resumed" }, Calls);
			Assert.Equal("StateA", manager.GetCurrentStateName());
		}

		[Fact]
		public void ChangeAfterSuspendExitsTheSuspendedStateToo()
		{
			var manager = Build();
			manager.ChangeState<StateA>();
			Engine.RunFrame();
			manager.SuspendState<StateB>();
			// The suspended A is exited before the active B, and C enters last.
			manager.ChangeState<StateC>();
			Engine.RunFrame();
			Assert.Equal(new[] { "StateA.Enter", "StateA.Suspended", "StateB.Enter", "StateA.Exit", "StateB.Exit", "StateC.Enter" }, Calls);
		}
	}
}
