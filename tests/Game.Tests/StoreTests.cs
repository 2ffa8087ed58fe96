/*
 * These tests open the gold, lives and flag stores from a running level and check the counts,
 * prices and tier labels shown. They also check that a purchase that does not complete leaves the
 * gold balance unchanged. Buy taps a button, passes through StateStoreTryBuy and waits to land
 * back in the given ask state. Back leaves a store and checks that the game clock is running
 * again. Owned tiers are set directly with Unibiller.SetOwnedForTest rather than through a
 * purchase.
 */
using UnityEngine;
using Xunit;

public class StoreTests : LevelFlow
{
	/// <summary>
	/// Tier labels are read from the tk2dTextMesh on the same object as the given component.
	/// </summary>
	static string Tier(Component pText) => pText.GetComponent<tk2dTextMesh>().text;

	void Buy<T>(string pButton) where T : StateGUIBase
	{
		Run("tap " + pButton);
		WaitFor<StateStoreTryBuy>();
		WaitFor<T>();
	}

	void Back()
	{
		Run("tap ButtonBack");
		WaitFor<StateGameRunning>();
		Assert.False(session.sheTime.paused);
	}

	[Fact]
	public void GoldStoreComesBackUnpaid()
	{
		Unibiller.CreditBalance("Gold", 30);
		Start(1);
		Run("tap ButtonGold");
		WaitFor<StateAskBuyGold>();
		ViewAskBuyGold ask = WaitShown<ViewAskBuyGold>();
		// Opening a store pauses the game clock, and Back checks that it resumes.
		Assert.True(session.sheTime.paused);
		Assert.Equal("30", ask.textGoldOwned.text);
		Assert.Equal("500", ask.textGoldStep2Amount.text);
		Assert.Equal("$3.99", ask.textGoldStep2Cost.text);
		Buy<StateAskBuyGold>("ButtonGoldStep2");
		Assert.Equal(30, gold);
		// With no network, the try-buy state shows the no-internet message, and dismissing it
		// returns to the ask screen.
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("tap ButtonGoldStep1");
		WaitFor<StateStoreTryBuy>();
		Assert.Equal(GameAssets.strings.GetFirstMatch("info_no_internet", "English"), WaitShown<ViewInfoMessage>().GetComponentInChildren<tk2dTextMesh>().text);
		Run("tap Button");
		WaitFor<StateAskBuyGold>();
		Assert.Equal(30, gold);
		Back();
	}

	[Fact]
	public void LivesStoreUnpaidThenOwnedTierRaisesMaxLives()
	{
		Start(1);
		Run("tap ButtonLives");
		ViewAskBuyLives ask = WaitShown<ViewAskBuyLives>();
		GameHost.Wait(1f);
		Assert.Equal(("3", "3"), (ask.textLivesCurrent.text.text, ask.textLivesMax.text.text));
		// The juice sequence animates the shown lives from 3 to 5, so the test waits for it to
		// finish before reading them.
		ask.sequenceJuice.Play();
		WaitUntil(() => !ask.sequenceJuice.isPlaying);
		Assert.Equal(("5", "5"), (ask.textLivesCurrent.text.text, ask.textLivesMax.text.text));
		Assert.Equal("$1.99", ask.textMaxLivesCost.text);
		Assert.Equal("+" + design.livesPerBoughtTier, ask.textIncreaseNumber.text);
		Buy<StateAskBuyLives>("ButtonBuy");
		Assert.Equal("Extra lives 0/5", Tier(ask.textLifeUpgrade));
		// Owning the first lives tier moves the label to 1/5 and the price to the next tier.
		Unibiller.SetOwnedForTest("lives1", 1);
		Back();
		Run("tap ButtonLives");
		WaitFor<StateAskBuyLives>();
		Assert.Equal("Extra lives 1/5", Tier(ask.textLifeUpgrade));
		Assert.Equal("$2.99", ask.textMaxLivesCost.text);
		Back();
		Run("tap ButtonPause");
		WaitFor<StateGamePause>();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		Start(1);
		// Starting a new level after the purchase raises extra lives to base lives plus one bought
		// tier.
		int max = design.baseLives + design.livesPerBoughtTier;
		Assert.Equal(max, session.gameSession.extraLives);
		Assert.Equal(max.ToString(), GetView<ViewGameRunning>().livesMaxText.text);
	}

	[Fact]
	public void FlagsStoreUnpaidThenAllTiersOwnedHidesBuy()
	{
		Start(1);
		Run("tap ButtonFlags");
		ViewAskBuyFlags ask = WaitShown<ViewAskBuyFlags>();
		Assert.Equal("+" + (design.flagsForTier[1] - design.flagsForTier[0]), ask.textIncreaseNumber.text);
		Buy<StateAskBuyFlags>("ButtonBuy");
		Assert.Equal("Extra flags 0/3", Tier(ask.textFlagUpgrade));
		Assert.Equal("$1.49", ask.textMaxFlagsCost.text);
		// Owning flags1 through flags3 fills all three tiers, which empties the price text and
		// hides the buy group.
		for (int i = 1; i <= 3; i++)
			Unibiller.SetOwnedForTest("flags" + i, 1);
		Back();
		Run("tap ButtonFlags");
		WaitFor<StateAskBuyFlags>();
		Assert.Equal("Extra flags 3/3", Tier(ask.textFlagUpgrade));
		Assert.Equal("", ask.textMaxFlagsCost.text);
		Assert.False(ask.groupBuyButton.activeSelf);
	}
}
