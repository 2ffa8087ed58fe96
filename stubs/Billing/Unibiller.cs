// Stands in for the Unibill billing SDK: "Gold" is a real ledger kept in PlayerPrefs; no store, so every purchase and restore answers unpaid
// and nothing is owned unless a test's own call says so, in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using Unibill;
using UnityEngine;

public static class Unibiller
{
	public static Biller biller { get; private set; }
	public static PurchasableItem[] AllPurchasableItems { get { return biller.InventoryDatabase.AllPurchasableItems; } }

	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	static readonly Dictionary<string, int> owned = new Dictionary<string, int>();

	// Stand-in extra: the game hands in its catalogue where it starts.
	public static void Initialise(List<PurchasableItem> pItems, List<VirtualCurrency> pCurrencies)
	{
		biller = new Biller(new InventoryDatabase(pItems.ToArray(), pCurrencies));
		owned.Clear();
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return Array.Find(AllPurchasableItems, p => p.Id == id);
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		return decimal.Parse(PlayerPrefs.GetString("Currency_" + currencyId, "0"), CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	public static bool DebitBalance(string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (amount > balance)
			return false;
		SetBalance(currencyId, balance - amount);
		return true;
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		return owned.GetValueOrDefault(item.Id);
	}

	// Stand-in extra: only a test may mark an item owned.
	public static void SetOwnedForTest(string id, int count)
	{
		owned[id] = count;
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("Unibiller: no store on this machine, " + (item == null ? "null" : item.Id) + " not bought");
		onPurchaseFailed?.Invoke(new PurchaseFailedEvent(PurchaseFailureReason.BillerUnavailable));
	}

	public static void restoreTransactions()
	{
		onTransactionsRestored?.Invoke(false);
	}

	private static void SetBalance(string currencyId, decimal balance)
	{
		PlayerPrefs.SetString("Currency_" + currencyId, balance.ToString(CultureInfo.InvariantCulture));
	}
}
