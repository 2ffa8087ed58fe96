/*
 * These tests cover the swag store: items waiting to unlock, previews on the player rig, buying
 * with gold, swiping the item strip, being sent to the gold store when short of gold, and the ad
 * discount. OpenStore goes home, opens the store and waits until the first item button is enabled
 * again. Item finds an inventory item by name, and Worn reads the single object shown in a rig
 * slot. Saved availability and the equipped slot are read back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static SwagItem.Availability;

public class SwagStoreTests : GameTest
{
	SwagInventory inventory => session.swagInventory;
	SwagItem Item(string pName) => inventory.items.Find(p => p.name == pName);
	int Gold => (int)Unibiller.GetCurrencyBalance("Gold");

	ViewSwagStore OpenStore()
	{
		GoHome();
		Run("tap ButtonSwagStore");
		WaitFor<StateSwagStore>();
		ViewSwagStore view = WaitShown<ViewSwagStore>();
		// Item buttons are disabled while the store opens, so taps sent before this wait would be
		// ignored.
		WaitUntil(() => !view.swagButtons[0].dissabled);
		return view;
	}

	static string Worn(ViewSwagStore pView, string pSlot)
	{
		Transform slot = pView.transform.Find("PlayerRig/Slot" + pSlot);
		// Each rig slot is expected to hold exactly one object.
		Assert.Equal(1, slot.childCount);
		return slot.GetChild(0).name;
	}

	[Fact]
	public void WaitingItemsUnlockOneByOneAndLeavingEarlyStillUnlocks()
	{
		// Two items are saved as waiting, and the reboot loads them.
		PlayerPrefs.SetInt("Swag.HAT_Gold", (int)WAITING_FOR_UNLOCK);
		PlayerPrefs.SetInt("Swag.TORSO_Gold", (int)WAITING_FOR_UNLOCK);
		GameHost.Boot();
		GoHome();
		Run("tap ButtonSwagStore");
		ViewSwagStore view = WaitShown<ViewSwagStore>();
		Assert.True(view.swagButtons[0].dissabled);
		// Unlocks happen one at a time: the hat finishes while the torso is still waiting, and the
		// strip has scrolled toward the hat.
		WaitUntil(() => Item("HAT_Gold").availability == UNLOCKED_NOT_BOUGHT);
		Assert.Equal(WAITING_FOR_UNLOCK, Item("TORSO_Gold").availability);
		Assert.True(view.transform.Find("SwipeContainer").localPosition.x < -view.GetXPositionOffItemButton(Item("HAT_Gold")) / 2);
		// Leaving before the second unlock plays still unlocks the torso and saves it.
		Run("tap ButtonExit");
		GoHome();
		Assert.Equal(UNLOCKED_NOT_BOUGHT, Item("TORSO_Gold").availability);
		Assert.Equal((int)UNLOCKED_NOT_BOUGHT, PlayerPrefs.GetInt("Swag.TORSO_Gold"));
	}

	[Fact]
	public void PreviewShowsOnRigAndBuyingDebitsEquipsAndSaves()
	{
		ViewSwagStore view = OpenStore();
		Assert.StartsWith("HAND_Default", Worn(view, "HAND"));
		// Tapping HAND_Gold sets no preview, while HAND_Plain is previewed and shown on the rig.
		Run("tap ItemHAND_Gold");
		Assert.Null(inventory.previewItem);
		Run("tap ItemHAND_Plain");
		Assert.Same(Item("HAND_Plain"), inventory.previewItem);
		Assert.StartsWith("HAND_Plain", Worn(view, "HAND"));
		Assert.StartsWith("HAT_Default", Worn(view, "HAT"));
		Transform panel = view.transform.Find("SwipeContainer");
		// The E key scrolls the strip more than 100 units to the left.
		Run("key E");
		GameHost.Wait(.5f);
		Assert.True(panel.localPosition.x < -100);
		// The balance falls from 100 to 60, and the bought item is equipped in its slot at once.
		Unibiller.CreditBalance("Gold", 100);
		Run("tap ButtonBuy");
		Assert.Equal(60, Gold);
		Assert.Equal(BOUGHT, Item("HAND_Plain").availability);
		Assert.Same(Item("HAND_Plain"), inventory.GetCurrentInSlotSlot(SwagItem.Category.HAND));
		WaitUntil(() => view.tickingCurrentGold.text.text == "60");
		Run("tap ItemHAND_Default");
		// Buying the default hand, which is already owned, equips it without charging gold.
		Run("tap ButtonBuy");
		Assert.Equal(60, Gold);
		Assert.Same(Item("HAND_Default"), inventory.GetCurrentInSlotSlot(SwagItem.Category.HAND));
		Run("tap ButtonExit");
		GoHome();
		// Leaving clears the preview. The equipped hand is saved under slot 0 and the purchase
		// under its "Swag." key.
		Assert.Null(inventory.previewItem);
		Assert.StartsWith("HAND_Default", Worn(view, "HAND"));
		Assert.Equal("HAND_Default", PlayerPrefs.GetString("SwagSlot.0"));
		Assert.Equal((int)BOUGHT, PlayerPrefs.GetInt("Swag.HAND_Plain"));
	}

	[Fact]
	public void AFingerSwipeScrollsTheStripOncePastTheDeadZone()
	{
		Transform panel = OpenStore().transform.Find("SwipeContainer");
		Run("hold ButtonBackground");
		// A 5 unit drag stays inside the dead zone, so the strip stays at 0. The 300 unit drag
		// then moves it to between -300 and -600.
		Run("move ButtonBackground -5");
		Run("release ButtonBackground");
		GameHost.Wait(1f);
		Assert.Equal(0f, panel.localPosition.x);
		Run("hold ButtonBackground");
		Run("move ButtonBackground -300");
		Run("release ButtonBackground");
		GameHost.Wait(2f);
		Assert.InRange(panel.localPosition.x, -600f, -300f);
	}

	[Fact]
	public void TooLittleGoldGoesToGoldStore()
	{
		OpenStore();
		Unibiller.CreditBalance("Gold", 30);
		// With only 30 gold, buying this item opens the gold store instead, without charging or
		// buying. Back returns to the swag store.
		Run("tap ItemTOMBSTONE_Cross");
		Run("tap ButtonBuy");
		WaitFor<StateAskBuyGold>();
		Assert.Equal(30, Gold);
		Assert.Equal(UNLOCKED_NOT_BOUGHT, Item("TOMBSTONE_Cross").availability);
		Run("tap ButtonBack");
		WaitFor<StateSwagStore>();
		Run("tap ButtonGold");
		WaitFor<StateAskBuyGold>();
	}

	[Fact]
	public void WatchedAdHalvesOneItemsPriceUntilLeaving()
	{
		ViewSwagStore view = OpenStore();
		Run("tap ButtonWatchAd");
		WaitUntil(() => inventory.currentAdDiscountItem != null);
		SwagItem item = inventory.currentAdDiscountItem;
		WaitUntil(() => !view.swagButtons[0].dissabled);
		Run("tap ButtonGold");
		WaitFor<StateAskBuyGold>();
		Run("tap ButtonBack");
		WaitFor<StateSwagStore>();
		// A trip to the gold store and back keeps the same discounted item.
		Assert.Same(item, inventory.currentAdDiscountItem);
		WaitUntil(() => !view.swagButtons[0].dissabled);
		Unibiller.CreditBalance("Gold", item.cost);
		Run("tap Item" + item.name);
		Run("tap ButtonBuy");
		// The discounted price is the cost halved with integer division; a cost of 45 charges 22
		// and leaves 23 of the 45 credited.
		Assert.Equal(item.cost - item.cost / 2, Gold);
		Assert.Equal(BOUGHT, item.availability);
		Run("tap ButtonExit");
		GoHome();
		// Leaving the store ends the item's ad sale.
		Assert.False(item.onSaleAd);
	}
}
