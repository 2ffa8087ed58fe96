// Stand-in for the scene ModuleGUI: every view of the game under one ViewManager.
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.Applications;
using RenvaTra.Globalization;
using RenvaTra.MultiTouch;
using Sequences;
using static SceneBuilders;

public static class SceneGUI
{
	public static void Build()
	{
		Go("ModuleGUI", null, typeof(ModuleGUI));
		Transform root = Go("ViewManager", null, typeof(ViewManager)).transform;
		Set(root.gameObject.AddComponent<SetContextStringDatabase>(), "stringDatabase", GameAssets.strings);
		V<ViewWallpaper>(root, false);
		V<ViewPermanentForeground>(root, false);
		V<ViewOverlayRecording>(root, false);
		V<ViewOverlayOverGame>(root, false);
		V<ViewWaitingForTwitter>(root, false);
		V<ViewTutorialTouch>(root, false);
		Go("Pointer", V<ViewPointer>(root, false));
		Beat(V<ViewIntroSequence>(root), "IntroBeatSequence");

		Transform v = V<ViewHome>(root);
		Put(v, typeof(DefaultButton), "ButtonLevelSelect", "ButtonSwagStore", "ButtonBuyMusic", "ButtonWatchMax");
		Put(v, typeof(tk2dTextMesh), "TextDeathCounter");
		Put(v, null, "GroupNewVideo", "CursorStartLocation");
		Images(v, "WatchMaxImages", 3);

		v = V<ViewLevelSelect>(root);
		Put(v, typeof(DefaultButton), "ButtonBack", "ButtonRestorePurchases", "ButtonOneLifeChallenge", "ButtonTimeAttack");
		Put(v, typeof(tk2dTextMesh), "TextOneLifeChallenge", "TextTimeAttack");
		Put(Go("ForeshadowingOneLifeChallenge", v).transform, typeof(tk2dTextMesh), "TextForeshadowingOneLifeChallenge");
		Put(Go("ForeshadowingTimeAttack", v).transform, typeof(tk2dTextMesh), "TextForeshadowingTimeAttack");
		Seqs(v, .25f, "SequenceOutDefault", "SequenceOutNoMoves");
		for (int i = 0; i < GameAssets.levels.Count; i++)
		{
			LevelSelectButton level = Add<LevelSelectButton>("ButtonLevel" + (i + 1), v);
			level.levelObject = GameAssets.levels[i];
			Go("Lock", level.transform);
		}

		v = V<ViewInfoMessage>(root);
		Put(v, typeof(DefaultButton), "Button");
		Text<Globalizedtk2dTextMesh>(v, "TextMessage", null);
		ViewInfoMessage info = v.GetComponent<ViewInfoMessage>();
		info.keyNoInternet = "info_no_internet";
		info.keyConnecting = "info_connecting";
		info.keyNothingToRestore = "info_nothing_to_restore";
		info.keyPurchasesRestored = "info_purchases_restored";
		info.keyEveryplayDissabledDueToOldDevice = "info_everyplay_old_device";

		v = V<ViewGameRunning>(root, false);
		v.gameObject.AddComponent<Camera>();
		v.gameObject.AddComponent<OnApplicationFocusAction>();
		Put(v, typeof(tk2dTextMesh), "TextLives", "TextLivesMax", "TextBestTime", "TextTimer", "TextFlags", "TextPoolFlags", "TextCountDown", "TextCatGold");
		Tick(v, "TextGold");
		Put(v, typeof(DefaultButton), "ButtonEveryplay", "ButtonPause", "ButtonGold", "ButtonFlags", "ButtonLives", "ButtonLeftScreen", "ButtonRightScreen");
		Add<DefaultButton>("ButtonPlaceFlag", Go("GroupPlaceFlag", v).transform);
		Put(v, null, "GroupGoldFrame", "GroupHoldJump", "GroupPlaceFlagHint", "GroupHelpLeft", "GroupHelpRight", "MatchToCurrentCheckpoint");
		foreach (Transform group in v)
			if (group.name.StartsWith("Group") && group.name != "GroupPlaceFlag")
				group.gameObject.SetActive(false);
		Point("LargeFireballSpawnPoint", v, 9.5f, 0);
		Point("LargeFireballDespawnOrigo", v, -9.5f, 0);
		Point("LowerLeftScreenCornerOrigo", v, -8.9f, -5);
		Minimap minimap = Add<Minimap>("Minimap", v);
		GameObject mark = Go("MarkCheckpoint", minimap.transform);
		mark.SetActive(false);
		Set(minimap, "markCheckpointTemplate", mark.transform);
		Set(minimap, "markPlayer", Go("MarkPlayer", minimap.transform).transform);
		Set(minimap, "markTombstone", Go("MarkTombstone", minimap.transform).transform);
		Seqs(v, 1f, "SequenceCountDown");
		Counts(v, .3f, "SequenceIncreaseGold", "SequenceDecreaseGold");
		Seqs(v, .3f, "SequenceIncreaseLives", "SequenceIncreaseFlags", "SequenceCat", "SequenceEnableFlagButton", "SequenceDissableFlagButton");

		v = V<ViewGamePause>(root);
		Put(v, typeof(DefaultButton), "ButtonResume", "ButtonRestart", "ButtonLevelSelect", "ButtonSwagStore");
		Put(v, typeof(tk2dTextMesh), "TextLevelNumber", "TextBestTime", "TextFewestDeaths");
		Put(v, null, "CursorStartLocation");

		v = V<ViewGameAskSaveMe>(root);
		Put(v, typeof(DefaultButton), "ButtonYes", "ButtonNo", "ButtonStore", "ButtonTwitterPackSmall");
		Put(v, typeof(tk2dTextMesh), "TextIncreaseMaxAmount", "TextRefillCost", "ButtonNoNormalText", "ButtonNoChallengeText");
		Put(v, null, "CursorStartLocation");
		Seqs(v, .5f, "SequenceCatIn");

		v = V<ViewGameResult>(root);
		Put(v, typeof(DefaultButton), "ButtonContinue", "ButtonNext", "ButtonSwag", "ButtonHome", "ButtonTwitter", "ButtonTV", "ButtonAd");
		Put(v, null, "InputBlocker", "GroupNewVideo", "CursorStartLocation");
		Put(Go("AdBonusContainer", v).transform, typeof(tk2dTextMesh), "TextGoldAdBonus");
		Add<SelectionMarker>("SelectionMarker", v);
		Text<Globalizedtk2dTextMesh>(v, "TextDialogue", null);
		Text<Globalizedtk2dTextMesh>(v, "TextTV", null);
		Put(v, typeof(tk2dTextMesh), "TextLevelNumber", "TextTime", "TextDeaths", "TextDailyBonusNumber", "TextGoldBonus");
		Put(v, typeof(MeshRenderer), "IconSwag", "IconNext", "IconCake", "GoldFrameSwagStore", "GoldFrameContinue", "GoldTagContinue", "GoldTagSwagStore", "PaintingGoldFrame");
		Put(v, typeof(AudioSource), "AudioPaintingExplosion", "AudioPaintingOnlyExplosion");
		Seqs(v, .5f, "SequencePainting", "SequencePaintingPost", "SequenceDailyBonus", "SequenceWatchMax", "SequenceShareVideo");
		CatController cat = Add<CatController>("Cat", v);
		Set(cat, "animator", cat.gameObject.AddComponent<Animator>());
		Images(v, "WatchMaxImages", 3);
		Images(v, "Painting", GameAssets.levels.Count);
		v.GetComponent<ViewGameResult>().keyTVNoEveryplay = "tv_no_everyplay";

		v = V<ViewGameFinished>(root);
		Put(v, typeof(DefaultButton), "ButtonContinue");
		// The ending outlasts the transition, so a tap during it reaches the credits sooner.
		Beat(Folder(v), "SequenceEnding", 16);
		Beat(Folder(v), "SequenceTransition");
		Beat(Folder(v), "SequenceCredits");

		v = V<ViewAskBuyGold>(root);
		Put(v, typeof(DefaultButton), "ButtonBack", "ButtonGoldStep1", "ButtonGoldStep2", "ButtonGoldStep3");
		Tick(v, "TextGoldOwned");
		Put(v, typeof(tk2dTextMesh), "TextGoldStep1Amount", "TextGoldStep1Cost", "TextGoldStep2Amount", "TextGoldStep2Cost", "TextGoldStep3Amount", "TextGoldStep3Cost");
		Counts(v, .25f, "SequenceIncreaseGold");
		AskBuy<ViewAskBuyLives>(root, "Life", "Lives");
		AskBuy<ViewAskBuyFlags>(root, "Flag", "Flags");

		v = V<ViewSwagStore>(root);
		ViewSwagStore store = v.GetComponent<ViewSwagStore>();
		store.inventory = GameAssets.swagInventory;
		v.gameObject.AddComponent<Camera>().orthographicSize = Screen.height / 2;
		Add<SelectionMarker>("SelectionMarker", v);
		Put(v, typeof(SelectableButtonSharedMemory), "ButtonBuy", "ButtonExit");
		Put(v, typeof(InputListener), "ButtonGold", "ButtonWatchAd", "FUSKLeft", "FUSKRight", "ButtonBackground");
		Put(v, typeof(MeshRenderer), "IconNext", "IconCake", "IconHome");
		Tick(v, "TextGold");
		Counts(v, .25f, "SequenceIncreaseGold", "SequenceDecreaseGold");
		Seqs(v, .25f, "SequenceShowLeft", "SequenceHideLeft", "SequenceShowRight", "SequenceHideRight");
		Transform panel = Go("SwipeContainer", v).transform;
		List<SwagItem> items = GameAssets.swagInventory.items;
		for (int i = 0; i < items.Count; i++)
		{
			SwagStoreItemButton button = Add<SwagStoreItemButton>("Item" + items[i].name, panel);
			button.item = items[i];
			button.transform.localPosition = new Vector3(i * 200, 0);
		}
		Set(store, "swipeContainerMaxLength", Mathf.Max(0, items.Count - 1) * 200);
		Set(store, "swipeWarmupTime", .5f);
		Set(store, "swipeCurve", AnimationCurve.Linear(0, 0, 1, 1));
		Set(store, "swipeLerpSpeed", 5f);
		Set(store, "extraWaitSwipeBeforeUnlock", .1f);
		store.swipeDecayTime = .3f;
		store.swipeDecayCurve = AnimationCurve.Linear(0, 0, 1, 1);
		store.swipeInitialJumpStrenght = 50;
		store.swipeTapMaxTime = .2f;
		store.swipeTapStrenght = 150;
		store.swipeWarmupDeadzone = 10;
		SwagRigPlayer rig = Add<SwagRigPlayer>("PlayerRig", v);
		rig.slots = new Transform[(int)SwagItem.Category.TOMBSTONE];
		for (int i = 0; i < rig.slots.Length; i++)
			rig.slots[i] = Go("Slot" + (SwagItem.Category)i, rig.transform).transform;
		Add<SwagRigSimple>("RigTombstone", v);
		Add<SwagRigSimple>("RigCheckpoint", v);

		v = V<ViewTweeting>(root);
		Add<DefaultButton>("ButtonLogin", Go("LoginBox", v).transform);
		Put(v, typeof(DefaultButton), "ButtonTweet", "ButtonChangeUser", "ButtonBack");
		Put(v, null, "GroupLife", "GroupLevel");
		Text<Globalizedtk2dTextMesh>(v, "TextBody", null);
		ViewTweeting tweeting = v.GetComponent<ViewTweeting>();
		tweeting.savedBirdTweetKey = "tweet_saved_bird";
		Set(tweeting, "stringDatabase", GameAssets.strings);
		Set(tweeting, "tweetKeysLife", new[] { "tweet_life_1", "tweet_life_2" });
		Set(tweeting, "tweetKeysLevel", new[] { "tweet_level_1", "tweet_level_2" });
	}

	static void AskBuy<T>(Transform pRoot, string pTier, string pWhat) where T : View
	{
		Transform v = V<T>(pRoot);
		Put(v, typeof(DefaultButton), "ButtonBack");
		Add<DefaultButton>("ButtonBuy", Go("GroupBuyButton", v).transform);
		Text<GlobalizedTierText>(v, "Text" + pTier + "Upgrade", "tier_" + pWhat.ToLower());
		Put(v, typeof(tk2dTextMesh), "TextMax" + pWhat + "Cost", "TextIncreaseNumber", "TextShowIncreasedNumber");
		Tick(v, "Text" + pWhat + "Current");
		Tick(v, "Text" + pWhat + "Max");
		Go("AnimationInLoop", v, typeof(Animator), typeof(AnimatorStatePlayer)).GetComponent<AnimatorStatePlayer>().animationStateName = "InLoop";
		Set(v.GetComponent<T>(), "animationMaxedLoop", "MaxedLoop");
		Seqs(v, .5f, "SequenceAdLoop");
		Counts(v, .5f, "SequenceJuice");
	}

	static Transform V<T>(Transform pRoot, bool pTransitions = true) where T : View
	{
		Transform view = Go(typeof(T).Name, pRoot, typeof(T)).transform;
		if (pTransitions)
			Seqs(view, .25f, "SequenceIn", "SequenceOut");
		return view;
	}

	static void Put(Transform pView, Type pType, params string[] pNames)
	{
		foreach (string name in pNames)
			Go(name, pView, pType == null ? Type.EmptyTypes : new[] { pType });
	}

	static void Tick(Transform pView, string pName)
	{
		tk2dTextMesh text = Add<tk2dTextMesh>(pName, pView);
		text.gameObject.AddComponent<TickingTk2dText>().text = text;
	}

	static void Text<T>(Transform pView, string pName, string pKey) where T : Component
	{
		T text = Go(pName, pView, typeof(tk2dTextMesh)).AddComponent<T>();
		Set(text, "key", pKey);
	}

	static Transform Folder(Transform pView)
	{
		Transform folder = pView.Find("_Sequences");
		return folder != null ? folder : Go("_Sequences", pView).transform;
	}

	static void Seqs(Transform pView, float pLength, params string[] pNames)
	{
		foreach (string name in pNames)
			Add<SequencePlayer>(name, Folder(pView)).sequence.length = pLength;
	}

	static void Counts(Transform pView, float pLength, params string[] pNames)
	{
		Seqs(pView, pLength, pNames);
		foreach (string name in pNames)
			Folder(pView).Find(name).GetComponent<SequencePlayer>().ticking = pView.GetComponentsInChildren<TickingTk2dText>(true);
	}

	static void Images(Transform pView, string pName, int pCount)
	{
		Transform images = Add<ImageSwitcher>(pName, pView).transform;
		for (int i = 0; i < pCount; i++)
			Go("Image" + i, images, typeof(MeshRenderer));
	}

	static void Beat(Transform pParent, string pName, int pAtoms = 3)
	{
		BeatSequence beat = Add<BeatSequence>(pName, pParent);
		beat.moveTransform = Go("Move", beat.transform).transform;
		for (int i = 0; i < 2; i++)
		{
			Transform target = Go("Target" + i, beat.transform).transform;
			target.localPosition = new Vector3(i * 10 + 5, 0);
			beat.elements.Add(new BeatSequence.BeatSequenceElement(target, pAtoms, pAtoms));
		}
	}
}
