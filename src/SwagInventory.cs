/*
 * Keeps every swag item and its state, answers store and rig queries over it, and prices items
 * with sales applied. Load and Save carry each item's availability and each slot's worn item
 * through PlayerPrefs, keyed by item name and slot index, so renaming an item breaks its save.
 * SetPreviewItem raises onPreviewChanged for whoever subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenvaTra.InCommon;

/// <summary>
/// All swag items, the one equipped in each slot and the one being tried on in the store.
/// </summary>
public class SwagInventory : ScriptableObject
{
	public List<SwagItem> items = new List<SwagItem>();
	public SwagItem previewItem;
	public SwagItem currentDiscountItem;
	public SwagItem currentAdDiscountItem;
	public Action onPreviewChanged;
	/// <summary>
	/// One entry per Category value, indexed by the enum's int. A null entry makes
	/// GetCurrentInSlotSlot fall back to the first bought item of that category.
	/// </summary>
	private SwagItem[] equipped = new SwagItem[8];

	public SwagItem[] GetAll(SwagItem.Availability pAvailability)
	{
		return items.FindAll(i => i.availability == pAvailability).ToArray();
	}

	public SwagItem GetRandomItem(SwagItem.Availability pAvailability, SwagItem[] pExclude)
	{
		SwagItem[] candidates = GetAll(pAvailability).Except(pExclude).ToArray();
		return candidates.Length == 0 ? null : candidates.Random();
	}

	public SwagItem[] GetAllEquipment()
	{
		// Relies on enum order: HAND through TORSO come before TOMBSTONE, so TOMBSTONE and
		// CHECKPOINT are left out.
		return items.FindAll(i => i.category < SwagItem.Category.TOMBSTONE).ToArray();
	}

	public SwagItem[] GetAllInSlot(SwagItem.Category pCategory)
	{
		return items.FindAll(i => i.category == pCategory).ToArray();
	}

	public SwagItem GetCurrentInSlotSlot(SwagItem.Category pCategory)
	{
		return equipped[(int)pCategory] ?? items.Find(i => i.category == pCategory && i.availability == SwagItem.Availability.BOUGHT);
	}

	public void SetPreviewItem(SwagItem pItem)
	{
		previewItem = pItem;
		onPreviewChanged?.Invoke();
	}

	public int GetCost(SwagItem pItem)
	{
		// The two halvings stack with integer division: a cost of 75 on both sales gives 37, then
		// 18.
		int cost = pItem.availability == SwagItem.Availability.BOUGHT ? 0 : pItem.cost;
		if (pItem.onSale) cost /= 2;
		if (pItem.onSaleAd) cost /= 2;
		return cost;
	}

	public void Buy(SwagItem pItem)
	{
		pItem.availability = SwagItem.Availability.BOUGHT;
		equipped[(int)pItem.category] = pItem;
	}

	public void Load()
	{
		foreach (SwagItem item in items)
		{
			item.availability = (SwagItem.Availability)PlayerPrefs.GetInt("Swag." + item.name, (int)item.availability);
		}
		for (int i = 0; i < equipped.Length; i++)
		{
			string saved = PlayerPrefs.GetString("SwagSlot." + i, "");
			equipped[i] = items.Find(item => item.name == saved);
		}
	}

	public void Save()
	{
		foreach (SwagItem item in items)
		{
			PlayerPrefs.SetInt("Swag." + item.name, (int)item.availability);
		}
		for (int i = 0; i < equipped.Length; i++)
		{
			// Empty slots are skipped, so a name saved earlier for that slot stays in PlayerPrefs.
			if (equipped[i] != null) PlayerPrefs.SetString("SwagSlot." + i, equipped[i].name);
		}
	}
}
