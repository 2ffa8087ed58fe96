// Stand-in for the game's asset files (design data, levels, swag items, strings, store catalogue).
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.Globalization;
using RenvaTra.Signals;

public static class GameAssets
{
	const string GOLD_PACK = "se.renvatra.shewantsmedead.gold";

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
		signalMetronomeTick = ScriptableObject.CreateInstance<SignalMetronomeTick>();
		signalMetronomeTick.name = "SignalMetronomeTick";
		swagInventory = ScriptableObject.CreateInstance<SwagInventory>();
		gameDesign = ScriptableObject.CreateInstance<GameDesign>();
		gameDesign.name = "GameDesign";
		gameDesign.stringDatabase = strings;
		gameDesign.baseLives = 3;
		gameDesign.livesPerBoughtTier = 2;
		gameDesign.flagsForTier = new[] { 1, 2, 3, 5 };
		gameDesign.costRefillLivesOthers = gameDesign.costRefillLivesPS4 = 50;
		gameDesign.deathAwards = new[] { Award(1, 10), Award(5, 25), Award(10, 50), Award(25, 100) };
		gameDesign.adGoldFactor = 1;
		gameDesign.dailyFirstMultiplier = 2;
		gameDesign.goldDiminishingReturns = 0.5f;
		gameDesign.baseRewardForLevelCompletion = 20;
		gameDesign.rewardTimesLevelNumber = 10;
		gameDesign.rewardPerUnusedLife = 5;
		gameDesign.rewardGoldFrameMultiplier = 2;
		levels = new List<LevelObject>();
		for (int i = 1; i <= 3; i++)
		{
			LevelObject level = ScriptableObject.CreateInstance<LevelObject>();
			level.name = level.sceneName = "Level" + i;
			level.levelNumber = i;
			level.dialogueKey = "dialogue_level_" + i;
			levels.Add(level);
			gameDesign.levels.Add(new GameDesign.LevelOrderObject { level = level, dialogueKey = level.dialogueKey });
			gameDesign.rewards.Add(new GameDesign.RewardGroup { rewards = new List<GameDesign.Reward>() });
		}
		for (SwagItem.Category slot = SwagItem.Category.HAND; slot <= SwagItem.Category.TORSO; slot++)
		{
			Item(slot, "Default", 0, SwagItem.Availability.BOUGHT);
			Item(slot, "Plain", 40 + 10 * (int)slot, SwagItem.Availability.UNLOCKED_NOT_BOUGHT);
			Reward((int)slot / 2, Item(slot, "Gold", 150, SwagItem.Availability.LOCKED));
			Item(slot, "Invisible", 100, SwagItem.Availability.UNLOCKED_NOT_BOUGHT).invisible = true;
		}
		Item(SwagItem.Category.TOMBSTONE, "Default", 0, SwagItem.Availability.BOUGHT);
		Item(SwagItem.Category.TOMBSTONE, "Cross", 40, SwagItem.Availability.UNLOCKED_NOT_BOUGHT);
		Reward(2, Item(SwagItem.Category.TOMBSTONE, "Gold", 150, SwagItem.Availability.LOCKED));
		Item(SwagItem.Category.CHECKPOINT, "Default", 0, SwagItem.Availability.BOUGHT);
		Item(SwagItem.Category.CHECKPOINT, "Banner", 40, SwagItem.Availability.UNLOCKED_NOT_BOUGHT);
		VirtualCurrency gold = new VirtualCurrency { currencyId = "Gold" };
		storeCurrencies = new List<VirtualCurrency> { gold };
		storeItems = new List<PurchasableItem>();
		string[] packs = { "small", "medium", "large" };
		decimal[] amounts = { 100, 500, 1500 };
		string[] packPrices = { "$0.99", "$3.99", "$9.99" };
		for (int i = 0; i < packs.Length; i++)
		{
			string id = GOLD_PACK + packs[i] + ".test";
			storeItems.Add(new PurchasableItem { Id = id, name = "Gold " + packs[i], localizedPriceString = packPrices[i] });
			gold.mappings[id] = amounts[i];
		}
		for (int i = 1; i <= 5; i++)
			storeItems.Add(new PurchasableItem { Id = "lives" + i, name = "Lives tier " + i, localizedPriceString = "$" + i + ".99" });
		for (int i = 1; i < gameDesign.flagsForTier.Length; i++)
			storeItems.Add(new PurchasableItem { Id = "flags" + i, name = "Flags tier " + i, localizedPriceString = "$" + i + ".49" });
	}

	static GameDesign.DeathRewardPair Award(int pDeaths, int pGold)
	{
		return new GameDesign.DeathRewardPair { deathNumber = pDeaths, ps4 = pGold, other = pGold };
	}

	static SwagItem Item(SwagItem.Category pCategory, string pName, int pCost, SwagItem.Availability pAvailability)
	{
		SwagItem item = ScriptableObject.CreateInstance<SwagItem>();
		item.name = pCategory + "_" + pName;
		item.category = pCategory;
		item.cost = pCost;
		item.availability = pAvailability;
		GameObject look = new GameObject(item.name, typeof(SwagItemPartCollection));
		look.SetActive(false);
		Object.DontDestroyOnLoad(look);
		item.partCollection = look.GetComponent<SwagItemPartCollection>();
		item.partCollection.category = pCategory;
		swagInventory.items.Add(item);
		return item;
	}

	static void Reward(int pLevelIndex, SwagItem pItem)
	{
		gameDesign.rewards[pLevelIndex].rewards.Add(new GameDesign.Reward { reward = pItem, levelName = levels[pLevelIndex].name, cost = pItem.cost });
	}
}
