/*
 * Plays level 1 with one death and a bought swag item through to the result screen, then reboots
 * and checks that the best time, fewest deaths, death counter, gold and bought and equipped swag
 * are all read back from the saved prefs.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void ProgressSurvivesARestart()
	{
		GoHome();
		Run("tap ButtonLevelSelect");
		WaitShown<ViewLevelSelect>();
		Run("tap ButtonLevel1");
		WaitFor<StateGameRunning>();
		SwagItem swag = session.swagInventory.GetAll(SwagItem.Availability.UNLOCKED_NOT_BOUGHT)[0];
		// Buys the first item that is unlocked but not bought, so the test can check it
		// afterwards.
		session.swagInventory.Buy(swag);
		Transform player = Object.FindObjectOfType<Player>().transform;
		Run("down RightArrow");
		// Holding right leads to one death, then to the respawn; a jump past x 12 then reaches the
		// result state.
		WaitFor<StateGameReset>();
		WaitFor<StateGameRunning>();
		WaitUntil(() => player.position.x > 12f);
		Run("key Space");
		WaitFor<StateGameResult>();
		LevelObject level = GameAssets.levels[0];
		float best = level.bestTime;
		decimal gold = Unibiller.GetCurrencyBalance("Gold");
		Assert.Equal(0, level.fewestDeaths);
		Assert.InRange(best, 4f, 10f);
		// fewestDeaths stays 0 despite the death, the best time is between 4 and 10 s, and some
		// gold was earned.
		Assert.True(gold > 0);
		GameHost.Boot();
		GoHome();
		Assert.Equal("x1", WaitShown<ViewHome>().textDeathCounter.text);
		// After the reboot the level object is a new instance, so equal values show they were
		// loaded from saved prefs.
		Assert.NotSame(level, GameAssets.levels[0]);
		Assert.Equal(best, GameAssets.levels[0].bestTime);
		Assert.Equal(0, GameAssets.levels[0].fewestDeaths);
		Assert.Equal(gold, Unibiller.GetCurrencyBalance("Gold"));
		Assert.Equal(swag.name, session.swagInventory.GetCurrentInSlotSlot(swag.category).name);
		Assert.Equal(SwagItem.Availability.BOUGHT, session.swagInventory.items.Find(p => p.name == swag.name).availability);
	}
}
