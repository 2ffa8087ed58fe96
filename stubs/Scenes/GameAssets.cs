// Stand-in for the game's asset files (design data, levels, swag items, strings, store catalogue).
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.Globalization;
using RenvaTra.Signals;

public static class GameAssets
{
	public static GameDesign gameDesign;
	public static List<LevelObject> levels;
	public static StringDatabase strings;
	public static SwagInventory swagInventory;
	public static SignalMetronomeTick signalMetronomeTick;
	public static List<PurchasableItem> storeItems;
	public static List<VirtualCurrency> storeCurrencies;

	public static void Create()
	{
		strings = GameStrings.Create();
	}
}
