/*
 * Covers dying on level 1: one death leaves a tombstone, costs a life, pays gold, counts a death
 * and respawns at x 0 after a countdown of more than 1.5 s. When the lives run out the player is
 * asked to be saved, and the Yes answer (paid with gold) and the No answer are each checked
 * against lives, gold and the respawn point. Leaving the level must return every tombstone to its
 * pool.
 */
using UnityEngine;
using Xunit;

public class DeathTests : LevelTest
{
	static PoolTombstone Tombstones => Object.FindObjectOfType<GameRoot>().poolTombstone;

	[Fact]
	public void DeathCostsALifeAndRespawnsAfterTheCountdown()
	{
		Select("ButtonLevel1");
		Die();
		Assert.IsType<StateGameReset>(state);
		Vector3 grave = Tombstones.poolHome.inUse[0].transform.position;
		// After the first death: one tombstone at ground height, lives "02", 2 extra lives, 10
		// gold, which is the award for death 1 in DeathAwardsAndTiers, and 1 total death.
		Assert.Equal((1, 0f, "02", 2, 10m, 1), (Tombstones.poolHome.inUse.Count, grave.y, Hud("TextLives"), game.extraLives, Unibiller.GetCurrencyBalance("Gold"), PlayerPrefs.GetInt("TotalDeaths")));
		Assert.InRange(grave.x, 12.5f, 14.5f);
		float died = Time.time;
		WaitFor<StateGameRunning>();
		Assert.True(Time.time - died > 1.5f);
		Assert.Equal((0f, "2"), (X, Hud("TextCountDown")));
		for (int i = 0; i < 3; i++)
		{
			Die();
			// Either state ends the wait, because one of these deaths can lead to the save-me
			// prompt and not to a respawn.
			WaitUntil(() => state is StateGameRunning || state is StateGameAskSaveMe);
		}
		Assert.Equal((3, "03", 0f), (Tombstones.poolHome.inUse.Count, Hud("TextLives"), X));
	}

	[Fact]
	public void OutOfLivesAsksToBeSaved()
	{
		Select("ButtonLevel1");
		RunTo(5f);
		Run("up RightArrow");
		GameHost.Wait(0.2f);
		Run("key F");
		// The flag placed at about x 5 becomes the point where a Yes answer respawns the player.
		float flag = X;
		LoseAllLives();
		Run("tap ButtonYes");
		WaitFor<StateAskBuyGold>();
		Run("tap ButtonBack");
		WaitShown<ViewGameAskSaveMe>();
		Unibiller.CreditBalance("Gold", 100);
		Run("tap ButtonYes");
		WaitFor<StateGameRunning>();
		// Yes restores 3 lives and respawns at the flag; the gold left is 60.
		Assert.Equal(("03", 3, 60m, flag), (Hud("TextLives"), game.extraLives, Unibiller.GetCurrencyBalance("Gold"), X));
		LoseAllLives();
		Run("tap ButtonNo");
		WaitFor<StateGameRunning>();
		// No also gives back 3 lives but respawns at x 0, and the gold balance is 85.
		Assert.Equal(("03", 3, 85m, 0f), (Hud("TextLives"), game.extraLives, Unibiller.GetCurrencyBalance("Gold"), X));
		Run("key Escape");
		WaitShown<ViewGamePause>();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		Assert.Empty(Tombstones.poolHome.inUse);
		// Every tombstone must be deactivated after leaving, and none of them destroyed.
		Assert.DoesNotContain(Tombstones.tombstones, p => p == null || p.gameObject.activeSelf);
	}
}
