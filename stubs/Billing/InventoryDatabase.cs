// Stands in for Unibill's InventoryDatabase: the catalogue's items and virtual currencies.
using System.Collections.Generic;

public class InventoryDatabase
{
	public PurchasableItem[] AllPurchasableItems { get; private set; }
	private List<VirtualCurrency> currencies;

	public InventoryDatabase(PurchasableItem[] pItems, List<VirtualCurrency> pCurrencies)
	{
		AllPurchasableItems = pItems;
		currencies = pCurrencies;
	}

	public VirtualCurrency getCurrency(string id)
	{
		return currencies.Find(p => p.currencyId == id);
	}
}
