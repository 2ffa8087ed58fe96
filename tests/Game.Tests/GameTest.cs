using System;
using System.IO;
using System.Linq;
using RenvaTra.Applications;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game on a fresh PlayerPrefs file, as the host does, and drives it by frames, taps and keys; deletes its files at the end.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".playerprefs");
	protected string settingsPath => prefsPath + ".settings";

	protected GameTest()
	{
		File.WriteAllText(settingsPath, "watchMaxDieIndex=2\nwatchMaxDieURL=http://localhost/video\nmusicStoreURL=http://localhost/music\n");
		Environment.SetEnvironmentVariable("SETTINGS_URL", settingsPath);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		GameHost.Boot();
	}

	public virtual void Dispose()
	{
		File.Delete(prefsPath);
		File.Delete(settingsPath);
	}

	protected ApplicationSession session => GameHost.main.session;
	protected ApplicationState state => GameHost.main.runner.current;

	/// <summary>Runs frames until the condition holds; fails after pSeconds of game time.</summary>
	protected void WaitUntil(Func<bool> pCondition, float pSeconds = 20f)
	{
		for (float t = 0; !pCondition(); t += GameHost.FRAME)
		{
			Assert.True(t < pSeconds, "timed out in state " + state?.GetType().Name);
			GameHost.Frames(1);
		}
	}

	protected T WaitFor<T>(float pSeconds = 20f) where T : ApplicationState
	{
		WaitUntil(() => state is T, pSeconds);
		GameHost.Frames(2);
		return (T)state;
	}

	/// <summary>The view of that type, shown or hidden.</summary>
	protected static T GetView<T>() where T : View
	{
		return UnityEngine.Object.FindObjectsOfType<ViewManager>().SelectMany(p => p.views).OfType<T>().First();
	}

	protected T WaitShown<T>() where T : View
	{
		WaitUntil(() => GetView<T>().state == View.State.SHOWING);
		return GetView<T>();
	}

	protected static void Run(string pCommand)
	{
		Assert.Equal("", GameHost.Run(pCommand));
	}

	protected StateHome GoHome()
	{
		return WaitFor<StateHome>(30f);
	}
}
