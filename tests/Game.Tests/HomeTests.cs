/*
 * Checks the home screen, each time rebuilt by rebooting on prefs and settings: the capped death
 * counter, the watch-video button that pauses music, opens the URL from settings and saves that
 * the video was seen, a non-numeric index that hides the button, and navigation to level select
 * and the swag store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	/// <summary>
	/// Writes one pref, saves it and reboots, so the home view is built from that value.
	/// </summary>
	ViewHome Reboot(string pKey, int pValue)
	{
		PlayerPrefs.SetInt(pKey, pValue);
		PlayerPrefs.Save();
		GameHost.Boot();
		GoHome();
		return WaitShown<ViewHome>();
	}

	[Fact]
	public void DeathCounterIsCappedAbove9999()
	{
		Assert.Equal("x9999", Reboot("TotalDeaths", 9999).textDeathCounter.text);
		// 9999 deaths show as "x9999" and 10000 as ">9999".
		Assert.Equal(">9999", Reboot("TotalDeaths", 10000).textDeathCounter.text);
	}

	[Fact]
	public void WatchVideoPausesMusicOpensUrlAndSavesIndex()
	{
		GoHome();
		Assert.True(WaitShown<ViewHome>().groupNewVideo.activeSelf);
		List<string> opened = new List<string>();
		// Records each OpenURL log line together with whether the main music was playing at that
		// moment, so "False" shows the music was paused before the URL opened.
		Action<string> log = p => { if (p.StartsWith("OpenURL")) opened.Add(p + " " + session.musicPlayer.mainMusic.isPlaying); };
		Debug.onLog += log;
		Run("tap ButtonWatchMax");
		Debug.onLog -= log;
		Assert.Equal(new[] { "OpenURL http://localhost/video False" }, opened);
		// After the reboot the new-video group is hidden, so the watched index was saved.
		GameHost.Boot();
		GoHome();
		Assert.False(WaitShown<ViewHome>().groupNewVideo.activeSelf);
	}

	[Fact]
	public void SettingsWithAnIndexThatIsNotANumberShowNoWatchButton()
	{
		// Replaces the settings written by GameTest with a non-numeric index and no URLs.
		File.WriteAllText(settingsPath, "watchMaxDieIndex=two\n");
		GameHost.Boot();
		GoHome();
		WaitShown<ViewHome>();
		Assert.Null(GameHost.Find("ButtonWatchMax"));
	}

	[Fact]
	public void HomeLeadsToLevelSelectAndSwagStore()
	{
		GoHome();
		WaitShown<ViewHome>();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		WaitShown<ViewLevelSelect>();
		Run("tap ButtonBack");
		GoHome();
		WaitShown<ViewHome>();
		Run("tap ButtonSwagStore");
		WaitFor<StateSwagStore>();
		WaitShown<ViewSwagStore>();
	}
}
