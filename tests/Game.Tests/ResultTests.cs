/*
 * These tests play the game through scripted input sent with Run (tap, down, up and key commands)
 * and wait for named game states. They then check the result screen, saved PlayerPrefs, the gold
 * balance and the achievement names logged. LevelFlow holds the shared helpers: Played seeds saved
 * progress and reboots, Start reaches level select and launches a level, and Jumps holds right and
 * presses space at set x positions until the result appears. ResultTests subscribes to Debug.onLog
 * in its constructor and unsubscribes in Dispose, so each test collects only its own reports.
 * ChainReactionTests steps a ChainReaction by hand, one frame at a time.
 */
using System;
using System.Collections.Generic;
using RenvaTra.ChainReactions;
using UnityEngine;
using Xunit;

/// <summary>Plays levels by keys: level 1 jumps at 11, level 3 at 15, 39 and 53.5.</summary>
public abstract class LevelFlow : GameTest
{
	/// <summary>
	/// Jump positions in world x. Their order matters, because Jumps waits for the player to pass
	/// each value before pressing space.
	/// </summary>
	protected static readonly float[] L1 = { 11f }, L3 = { 15f, 39f, 53.5f };
	protected static GameDesign design => GameAssets.gameDesign;
	protected static ViewGameResult view => GetView<ViewGameResult>();
	protected static Player player => UnityEngine.Object.FindObjectOfType<Player>();
	protected static int gold => (int)Unibiller.GetCurrencyBalance("Gold");

	/// <summary>Saved progress: pLevel finished before and its rewards unlocked, then a restart.</summary>
	protected static void Played(int pLevel, float pBest = 60f, int pDeaths = 0, float pDiminish = 1f)
	{
		// Every saved record for a level shares this prefix; for example, pLevel 2 gives
		// "Level_Level2_bestTime".
		string key = "Level_Level" + pLevel + "_";
		PlayerPrefs.SetFloat(key + "bestTime", pBest);
		PlayerPrefs.SetInt(key + "fewestDeaths", pDeaths);
		// Saving the completion date as the current time makes the level count as already finished
		// today, so a replay earns no daily bonus.
		PlayerPrefs.SetString(key + "lastCompletedDate", DateTime.Now.Ticks.ToString());
		PlayerPrefs.SetFloat(key + "goldDiminishingReturns", pDiminish);
		// design.rewards is indexed from zero, so level 1 reads rewards[0]. Each reward item of
		// the level is stored as UNLOCKED_NOT_BOUGHT under its "Swag." key.
		foreach (GameDesign.Reward reward in design.rewards[pLevel - 1].rewards)
			PlayerPrefs.SetInt("Swag." + reward.reward.name, (int)SwagItem.Availability.UNLOCKED_NOT_BOUGHT);
		// The reboot comes after every write, so the restarted game loads the seeded progress.
		GameHost.Boot();
	}

	protected void Start(int pLevel)
	{
		// GoHome is skipped when the game is already on level select, for example after leaving
		// through the pause menu.
		if (!(state is StateLevelSelect))
		{
			GoHome();
			Run("tap ButtonLevelSelect");
		}
		WaitFor<StateLevelSelect>();
		Run("tap ButtonLevel" + pLevel);
		WaitFor<StateGameRunning>();
	}

	protected void Jumps(float[] pAt)
	{
		// Right arrow stays held for every jump and is released only after the result state is
		// reached.
		Run("down RightArrow");
		foreach (float x in pAt)
		{
			WaitUntil(() => player.transform.position.x > x);
			Run("down Space");
			// Each jump holds space for a quarter second.
			GameHost.Wait(0.25f);
			Run("up Space");
		}
		WaitFor<StateGameResult>(30f);
		Run("up RightArrow");
		WaitShown<ViewGameResult>();
	}

	protected void Finish(int pLevel, float[] pAt)
	{
		Start(pLevel);
		Jumps(pAt);
	}
}

public class ResultTests : LevelFlow
{
	readonly List<string> reported = new List<string>();

	public ResultTests() { Debug.onLog += OnLog; }

	public override void Dispose()
	{
		Debug.onLog -= OnLog;
		base.Dispose();
	}

	void OnLog(string pLine)
	{
		// Keeps the text after "name:" (five characters) and removes the closing color tag,
		// leaving names such as "BeatLevel_1".
		if (pLine.Contains("Achievement reported"))
			reported.Add(pLine.Substring(pLine.IndexOf("name:") + 5).Replace("</color>", ""));
	}

	[Fact]
	public void FirstFinishSavesRecordsPaysUnlocksReportsAndAdAdds()
	{
		Finish(1, L1);
		LevelObject level = GameAssets.levels[0];
		Assert.True(level.bestTime < 1e9f);
		Assert.Equal(level.GetTimeAsString(level.bestTime), view.textTime.text);
		Assert.Equal(level.bestTime, PlayerPrefs.GetFloat("Level_Level1_bestTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level_Level1_fewestDeaths", -1));
		Assert.Equal("x 0", view.textDeaths.text);
		// On a first clear with no deaths, every base life counts as unused, and the gold frame
		// multiplier applies.
		float total = (design.baseRewardForLevelCompletion + design.rewardPerUnusedLife * design.baseLives) * design.rewardGoldFrameMultiplier;
		// The daily-first multiplier applies to the whole payout, while the daily label shows only
		// the extra part. Because both are rounded up separately, they need not sum exactly to the
		// amount paid.
		int paid = Mathf.CeilToInt(total * design.dailyFirstMultiplier);
		Assert.Equal("+" + Mathf.CeilToInt(total), view.textGoldBonus.text);
		Assert.Equal("+" + Mathf.CeilToInt(total * (design.dailyFirstMultiplier - 1)), view.textDailyBonusNumber.text);
		Assert.Equal(paid, gold);
		foreach (GameDesign.Reward reward in design.rewards[0].rewards)
			Assert.Equal((int)SwagItem.Availability.WAITING_FOR_UNLOCK, PlayerPrefs.GetInt("Swag." + reward.reward.name));
		Assert.True(view.iconSwag.enabled);
		Assert.Null(GameHost.Find("ButtonSwag"));
		Assert.Equal(new[] { "BeatLevel_1", "GetGoldFrame_1" }, reported);
		Assert.False(view.textGoldAdBonus.gameObject.activeInHierarchy);
		Run("tap ButtonAd");
		WaitUntil(() => view.adBonusContainer.activeSelf);
		// The ad bonus is computed from the amount already paid, not from the base total.
		int ad = Mathf.CeilToInt(paid * design.adGoldFactor);
		Assert.Equal("+" + ad, view.textGoldAdBonus.text);
		Assert.Equal(paid + ad, gold);
		Assert.Null(GameHost.Find("ButtonAd"));
		Run("tap ButtonContinue");
		WaitFor<StateSwagStore>();
	}

	[Fact]
	public void RepeatSameDayDiminishesKeepsRecordsAndReportsOnce()
	{
		// Seeds level 1 with a 1 second best time, zero deaths and a 0.5 gold factor, all
		// completed today.
		Played(1, 1f, 0, 0.5f);
		Start(1);
		Run("down RightArrow");
		WaitUntil(() => player.transform.position.x > 5f);
		// The F key kills the player once; the test waits for the reset and then for play to
		// resume.
		Run("key F");
		WaitFor<StateGameReset>();
		WaitFor<StateGameRunning>();
		Jumps(L1);
		// One life was lost, so baseLives - 1 lives count. The result is scaled by the seeded 0.5
		// factor, with no frame multiplier and no daily bonus.
		int paid = Mathf.CeilToInt((design.baseRewardForLevelCompletion + design.rewardPerUnusedLife * (design.baseLives - 1)) * 0.5f);
		Assert.Equal("+" + paid, view.textGoldBonus.text);
		Assert.Equal("+0", view.textDailyBonusNumber.text);
		Assert.Equal(design.AwardForDeath(1) + paid, gold);
		// Each repeat multiplies the stored factor by goldDiminishingReturns.
		Assert.Equal(0.5f * design.goldDiminishingReturns, PlayerPrefs.GetFloat("Level_Level1_goldDiminishingReturns"));
		// The slower time and the single death leave the saved records unchanged, but the screen
		// shows this run's values.
		Assert.Equal(1f, PlayerPrefs.GetFloat("Level_Level1_bestTime"));
		Assert.NotEqual("00:01.00", view.textTime.text);
		Assert.Equal(0, PlayerPrefs.GetInt("Level_Level1_fewestDeaths"));
		Assert.Equal("x 1", view.textDeaths.text);
		Assert.True(view.iconNext.enabled && !view.iconSwag.enabled);
		Run("tap ButtonContinue");
		WaitFor<StateGameRunning>();
		Assert.Equal("Level2", session.currentLevelName);
		Run("key Escape");
		WaitFor<StateGamePause>();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		Finish(1, L1);
		// The second replay has no deaths, uses the factor already reduced to 0.5 ×
		// goldDiminishingReturns, and does include the frame multiplier.
		int again = Mathf.CeilToInt((design.baseRewardForLevelCompletion + design.rewardPerUnusedLife * design.baseLives) * 0.5f * design.goldDiminishingReturns * design.rewardGoldFrameMultiplier);
		Assert.Equal(design.AwardForDeath(1) + paid + again, gold);
		// Achievements reported on an earlier clear are not reported again.
		Assert.Equal(new[] { "BeatLevel_1", "GetGoldFrame_1" }, reported);
	}

	[Fact]
	public void LastLevelFirstCompletionGoesHome()
	{
		Played(1);
		Played(2);
		// A best time of 1e9 and deaths of -1 make level 3 count as never completed, while levels
		// 1 and 2 are completed.
		Played(3, 1e9f, -1);
		Finish(3, L3);
		Assert.Contains("TimeAllLevels", reported);
		Assert.Equal("cat_quote_win_first_game_complete", view.dialogueText.key);
		Assert.True(view.iconCake.enabled && !view.iconNext.enabled);
		Run("tap ButtonHome");
		GoHome();
	}

	[Fact]
	public void CheatSequenceSavesBirdOnlyWholeAndAfterIntro()
	{
		Finish(1, L1);
		const string cheat = "UpArrow UpArrow DownArrow DownArrow LeftArrow RightArrow LeftArrow RightArrow Backspace Return Escape";
		Keys(cheat);
		Run("tap ButtonNext");
		Keys(cheat.Replace("Return ", ""));
		// Neither the full sequence typed before ButtonNext nor the copy with Return removed sets
		// the flag; only the full sequence typed afterwards does.
		Assert.False(session.savedTweetBird);
		Keys(cheat);
		Assert.True(session.savedTweetBird);
		Assert.Equal(1, PlayerPrefs.GetInt("SavedTweetBird"));
		Assert.IsType<StateGameResult>(state);
	}

	static void Keys(string pKeys)
	{
		foreach (string key in pKeys.Split(' '))
			Run("key " + key);
	}
}

public class ChainReactionTests : GameTest
{
	[Fact]
	public void RunsEventsInOrderAcrossFrames()
	{
		ChainReaction chain = new ChainReaction();
		List<string> log = new List<string>();
		// "added" is queued from inside an event during the first update, so it lands behind "b".
		chain.AddAction(() => { log.Add("a"); chain.AddAction(() => log.Add("added")); });
		chain.AddEnumerable(Steps(log));
		chain.AddDelay(0.1f);
		chain.Add(new ChainReactionLerpEvent<float>(10f, 20f, 0.05f, Mathf.Lerp, p => log.Add(p.ToString("0"))));
		chain.AddAction(() => log.Add("b"));
		List<string> frames = new List<string>();
		for (int i = 0; i < 20; i++)
		{
			GameHost.Frames(1);
			chain.Update();
			frames.Add(string.Join(",", log));
			log.Clear();
		}
		// Frame 1 runs "a" and the enumerable's first step, "e0". Frame 2 finishes the enumerable
		// with "e1". The 0.1 second delay then fills the empty frames.
		Assert.Equal(new[] { "a,e0", "e1", "", "", "", "", "" }, frames.GetRange(0, 7));
		int lerp = frames.IndexOf("10");
		// Where the lerp starts depends on how the 0.1 second delay falls across frame times, so
		// it may be frame 7 or frame 8.
		Assert.InRange(lerp, 7, 8);
		// The lerp reports 10 through 20 over about four frames. The same update then runs "b" and
		// the appended "added", after which the chain is empty.
		Assert.Equal(new[] { "10", "13", "17", "20,b,added", "" }, frames.GetRange(lerp, 5));
		Assert.Equal(0, chain.Count);
		// Clear inside an event drops "cleared", but keeps an action queued after the Clear call.
		chain.AddAction(() => { chain.Clear(); chain.AddAction(() => log.Add("after clear")); });
		chain.AddAction(() => log.Add("cleared"));
		chain.Update();
		Assert.Equal(new[] { "after clear" }, log);
		chain.AddDelay(0.5f);
		chain.AddAction(() => log.Add("begun"));
		// Beginning every remaining event logs "begun" at once, even though a delay sits before
		// it. Later updates drain the chain without logging it again.
		chain.DoBeginOnAllRemainingEvents();
		Assert.Equal(new[] { "after clear", "begun" }, log);
		for (int i = 0; i < 40; i++)
		{
			GameHost.Frames(1);
			chain.Update();
		}
		Assert.Equal(0, chain.Count);
		Assert.Equal(2, log.Count);
	}

	static IEnumerable<object> Steps(List<string> pLog)
	{
		pLog.Add("e0");
		// Yielding null splits the enumerable's work across two updates.
		yield return null;
		pLog.Add("e1");
	}
}
