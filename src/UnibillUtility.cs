using System;

/// <summary>
/// The store's life and flag tiers: catalogue items whose ids start with "lives" or "flags", in catalogue order.
/// </summary>
public static class UnibillUtility
{
	public static int OwnedLifeTiers()
	{
		return Array.FindAll(Tiers("lives"), p => Unibiller.GetPurchaseCount(p) > 0).Length;
	}

	public static int OwnedFlagTiers()
	{
		return Array.FindAll(Tiers("flags"), p => Unibiller.GetPurchaseCount(p) > 0).Length;
	}

	public static PurchasableItem GetNextLivesTier()
	{
		return Array.Find(Tiers("lives"), p => Unibiller.GetPurchaseCount(p) == 0);
	}

	public static PurchasableItem GetNextFlagsTier()
	{
		return Array.Find(Tiers("flags"), p => Unibiller.GetPurchaseCount(p) == 0);
	}

	public static string ItemToPrice(PurchasableItem pItem)
	{
		return pItem == null ? string.Empty : pItem.localizedPriceString;
	}

	private static PurchasableItem[] Tiers(string pPrefix)
	{
		return Array.FindAll(Unibiller.AllPurchasableItems, p => p.Id.StartsWith(pPrefix));
	}
}
