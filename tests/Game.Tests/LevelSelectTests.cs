/*
 * Checks level select: levels unlock once their required level is finished, the challenge buttons
 * appear only when earned, restoring purchases answers based on network reachability, and a level
 * left through pause is unloaded and starts over. Progress is set up by writing per-level prefs
 * and rebooting.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	ViewLevelSelect Open()
	{
		GoHome();
		WaitShown<ViewHome>();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		return WaitShown<ViewLevelSelect>();
	}

	/// <summary>
	/// Writes the best time and fewest deaths for one level, saves them, reboots and opens level
	/// select.
	/// </summary>
	ViewLevelSelect Reboot(int pLevel, float pTime, int pDeaths)
	{
		PlayerPrefs.SetFloat("Level_Level" + pLevel + "_bestTime", pTime);
		PlayerPrefs.SetInt("Level_Level" + pLevel + "_fewestDeaths", pDeaths);
		PlayerPrefs.Save();
		GameHost.Boot();
		return Open();
	}

	static bool Locked(ViewLevelSelect pView, int pLevel)
	{
		// Level buttons are indexed from 0, so level n is read from entry n - 1.
		return pView.buttonArrayLevels[pLevel - 1].transform.Find("Lock").gameObject.activeSelf;
	}

	[Fact]
	public void LevelsUnlockWhenTheirRequiredLevelIsFinished()
	{
		ViewLevelSelect view = Open();
		// On fresh prefs only level 1 is open; after level 1 is finished, level 2 opens as well.
		Assert.Equal(new[] { false, true, true }, new[] { Locked(view, 1), Locked(view, 2), Locked(view, 3) });
		view = Reboot(1, 30f, 2);
		Assert.Equal(new[] { false, false, true }, new[] { Locked(view, 1), Locked(view, 2), Locked(view, 3) });
		Run("tap ButtonLevel3");
		GameHost.Wait(1f);
		// Tapping the locked level 3 leaves the game in level select for at least a second.
		Assert.IsType<StateLevelSelect>(state);
		Run("tap ButtonLevel2");
		WaitFor<StateGameRunning>();
		Assert.Equal("Level2", session.currentLevelName);
	}

	[Fact]
	public void ChallengesAppearOnlyWhenEarned()
	{
		ViewLevelSelect view = Reboot(1, 30f, 0);
		view = Reboot(2, 40f, 2);
		Assert.False(view.buttonOneLifeChallenge.gameObject.activeSelf);
		Assert.False(view.buttonTimeAttack.gameObject.activeSelf);
		// With level 1 finished without deaths and level 2 finished with 2 deaths, the one-life
		// count shows 1/3 and the time-attack count 2/3.
		Assert.Equal("1/3", view.textForeshadowingOneLifeChallenge.text);
		Assert.Equal("2/3", view.textForeshadowingTimeAttack.text);
		PlayerPrefs.SetFloat("FastestTimeAttack", 83.456f);
		view = Reboot(3, 50f, 0);
		Assert.False(view.buttonOneLifeChallenge.gameObject.activeSelf);
		Assert.True(view.buttonTimeAttack.gameObject.activeSelf);
		// 83.456 s shows as 01:23.45, so the hundredths are cut off and not rounded up to .46.
		Assert.Equal("01:23.45", view.textTimeAttack.text);
		Assert.False(view.textForeshadowingTimeAttack.gameObject.activeInHierarchy);
		// After level 3 is finished with 0 deaths, time attack is shown and the one-life count
		// rises to 2/3; re-finishing level 2 with 0 deaths then shows the one-life button.
		Assert.Equal("2/3", view.textForeshadowingOneLifeChallenge.text);
		view = Reboot(2, 40f, 0);
		Assert.True(view.buttonOneLifeChallenge.gameObject.activeSelf);
		Assert.Equal("0/3", view.textOneLifeChallenge.text);
		Run("tap ButtonTimeAttack");
		WaitFor<StateGameRunning>();
		// Time attack starts in its own mode on Level1.
		Assert.Equal(ApplicationSession.Mode.TimeAttack, session.mode);
		Assert.Equal("Level1", session.currentLevelName);
	}

	[Theory]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, "There were no purchases to restore.")]
	[InlineData(NetworkReachability.NotReachable, "No internet connection.")]
	public void RestorePurchasesAnswers(NetworkReachability pNet, string pText)
	{
		Open();
		Application.internetReachability = pNet;
		Run("tap ButtonRestorePurchases");
		ViewInfoMessage info = WaitShown<ViewInfoMessage>();
		WaitUntil(() => info.GetComponentInChildren<tk2dTextMesh>().text == pText);
		// Waits a second after the text appears before tapping the message's button, which then
		// starts hiding the message.
		GameHost.Wait(1f);
		Run("tap Button");
		WaitUntil(() => info.state == View.State.HIDING);
	}

	[Fact]
	public void ALevelLeftThroughPauseStartsAgain()
	{
		Open();
		Run("tap ButtonLevel1");
		WaitFor<StateGameRunning>();
		Run("key Escape");
		WaitShown<ViewGamePause>();
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		// Leaving through pause unloads the level and switches back to playing menu music; tapping
		// the level again loads Level1 afresh.
		Assert.Null(Object.FindObjectOfType<LevelRoot>());
		Assert.Equal("Menu", session.musicPlayer.mainMusic.clip.name);
		Assert.True(session.musicPlayer.mainMusic.isPlaying);
		Run("tap ButtonLevel1");
		WaitFor<StateGameRunning>();
		Assert.Equal("Level1", Object.FindObjectOfType<LevelRoot>().name);
	}
}
