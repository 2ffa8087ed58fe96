/*
 * Checks how the application moves between states. A fresh boot passes through the splash and
 * intro states to home, and pressing a key during the intro reaches home sooner. The state runner
 * finishes a state's preload before calling its Begin. It runs the next state's preload before the
 * current state's End, and hands states the ModuleGUI that is already loaded instead of making a
 * second one. Both tests drive the game through the GameTest helpers and poll the current state
 * while they wait.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RenvaTra.Applications;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootGoesThroughSplashAndIntroAndAKeySkipsTheIntro()
	{
		// Records each new state name seen by the predicate, starting with the state current when
		// the test begins; a state that starts and is replaced between two calls of the predicate
		// would not be recorded.
		List<string> states = new List<string> { state.GetType().Name };
		WaitUntil(() =>
		{
			if (states[states.Count - 1] != state.GetType().Name)
				states.Add(state.GetType().Name);
			return state is StateHome;
		}, 30f);
		Assert.Equal(new[] { "StateBoot", "StateSplash", "StateSplashPost", "StateIntroSequence", "StateHome" }, states);
		// Clock reading at home after the full, unskipped boot; the second boot, with the intro
		// skipped, must read at least half a second less when it reaches home.
		float full = Time.time;
		GameHost.Boot();
		WaitFor<StateIntroSequence>();
		// Waiting for the intro view to be shown makes the Space press land while the intro is
		// playing, not before it starts.
		WaitShown<ViewIntroSequence>();
		Run("key Space");
		GoHome();
		Assert.True(Time.time < full - 0.5f, Time.time + " vs " + full);
	}

	/// <summary>
	/// A state that logs each lifecycle step under its id, so the order of calls across two states
	/// can be asserted; its preload yields both a nested routine and a module request.
	/// </summary>
	class Probe : ApplicationState
	{
		public List<string> log;
		public string id;
		public ModuleGUI gui;

		public override IEnumerable PreloadRoutine()
		{
			log.Add(id + " preload");
			// Yielding an IEnumerable checks that the runner steps into nested routines: "nested"
			// must be logged before "loaded".
			yield return Nested();
			// The callback keeps the module it is given, so the test can compare it with the
			// ModuleGUI already present at home.
			yield return LoadOrGetModule<ModuleGUI>("ModuleGUI", x => gui = x);
			log.Add(id + " loaded");
		}

		IEnumerable Nested()
		{
			yield return null;
			log.Add(id + " nested");
		}

		public override void Begin() { log.Add(id + " begin"); }
		public override void End() { log.Add(id + " end"); }
	}

	[Fact]
	public void RunnerPreloadsBeforeBeginEndsBeforeBeginAndReusesModules()
	{
		// Starting from home means ModuleGUI is already loaded, so both probes must be given that
		// same instance.
		GoHome();
		ModuleGUI gui = Object.FindObjectOfType<ModuleGUI>();
		List<string> log = new List<string>();
		Probe a = new Probe { log = log, id = "a" }, b = new Probe { log = log, id = "b" };
		GameHost.main.runner.ChangeState(a);
		WaitUntil(() => state == a);
		GameHost.main.runner.ChangeState(b);
		WaitUntil(() => state == b);
		// The whole preload of b runs while a is still the current state, and a ends only just
		// before b begins.
		Assert.Equal(new[] { "a preload", "a nested", "a loaded", "a begin", "b preload", "b nested", "b loaded", "a end", "b begin" }, log);
		Assert.Same(gui, a.gui);
		Assert.Same(gui, b.gui);
		// After two reuses there is still exactly one ModuleGUI, and its sceneRoots list holds no
		// duplicate entries.
		Assert.Single(Object.FindObjectsOfType<ModuleGUI>());
		Assert.Equal(gui.sceneRoots.Distinct().Count(), gui.sceneRoots.Count);
	}
}
