/*
 * Shows a modal offer to buy gold, pausing the running level first when a level name was given.
 * Begin fills in the balance and each pack's amount and price, then hands a chosen pack to
 * StateStoreTryBuy. Success runs OnBuyGold, which animates the balance increase from the amount
 * saved in TryBuyGold. Every outcome then reopens a fresh copy of this state. Back either resumes
 * the level after the dialog transitions out, or switches straight to returnToState.
 */
using RenvaTra.Applications;
using System.Collections;
using UnityEngine;

public class StateAskBuyGold : StateGUIBase
{
	private string		levelName;
	private ApplicationState returnToState;
	/// <summary>
	/// Extra views kept visible under the dialog; Begin copies them into a new list, so this array
	/// is not changed.
	/// </summary>
	private View[]		includeViews;

	/// <summary>
	/// Stays null when levelName is empty, and that null decides whether Pause and Resume run at
	/// all.
	/// </summary>
	private LevelRoot	levelRoot;
	private GameRoot	gameRoot;

	/// <summary>
	/// Balance saved just before a purchase and compared against in OnBuyGold.
	/// </summary>
	private int beforeBuyGoldAmount;

	//	View
	ViewAskBuyGold		viewAskBuyGold;
	ViewGameRunning		viewGameRunning;
	ViewSwagStore		viewSwagStore;

	public StateAskBuyGold(string levelName, ApplicationState returnToState, View[] includeViews)
	{
		this.levelName		= levelName;
		this.returnToState	= returnToState;
		this.includeViews	= includeViews;
	}

	public override IEnumerable PreloadRoutine()
	{
		yield return base.PreloadRoutine();

		yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) => {gameRoot = x;});
		// With no level name the level scene is not loaded, so the dialog can open over
		// non-gameplay screens.
		if(!string.IsNullOrEmpty(levelName))
		{
			yield return LoadOrGetScene<LevelRoot>(levelName, true, (x) => {levelRoot = x;});
		}
	}

	public override void Begin()
	{
		base.Begin();

		// Pause returns early if time is already paused, so reopening the dialog after a purchase
		// attempt does not pause twice.
		if(levelRoot != null)
			Pause();

		viewAskBuyGold			= moduleGUI.viewManager.GetView<ViewAskBuyGold>();
		viewGameRunning			= moduleGUI.viewManager.GetView<ViewGameRunning>();
		viewSwagStore			= moduleGUI.viewManager.GetView<ViewSwagStore>();

		// Handlers are bound again on every Begin, and ClearButtonCallbacks swaps them for no-ops
		// before leaving, so further taps during a transition do nothing.
		viewAskBuyGold.buttonBack.onReleaseInside = (finger) => 
		{
			ReturnToState();
		};

		viewAskBuyGold.buttonGoldStep1.onReleaseInside =  (finger) =>
		{
			TryBuyGold("se.renvatra.shewantsmedead.goldsmall.test");
		};
		viewAskBuyGold.buttonGoldStep2.onReleaseInside = (finger) =>
		{
			TryBuyGold("se.renvatra.shewantsmedead.goldmedium.test");
		};
		viewAskBuyGold.buttonGoldStep3.onReleaseInside = (finger) =>
		{
			TryBuyGold("se.renvatra.shewantsmedead.goldlarge.test");
		};

		// Read on entry only; after a purchase the new state instance shows the updated value.
		viewAskBuyGold.textGoldOwned.text = Unibiller.GetCurrencyBalance("Gold").ToString();

		VirtualCurrency currency = Unibiller.biller.InventoryDatabase.getCurrency("Gold");
		// The currency mappings give how much gold each product grants, and the text is shown next
		// to that product's price.
		viewAskBuyGold.textGoldStep1Amount.text	= string.Format("{0}", currency.mappings["se.renvatra.shewantsmedead.goldsmall.test"]);
		viewAskBuyGold.textGoldStep1Cost.text	= UnibillUtility.ItemToPrice(Unibiller.GetPurchasableItemById("se.renvatra.shewantsmedead.goldsmall.test"));

		viewAskBuyGold.textGoldStep2Amount.text	= string.Format("{0}", currency.mappings["se.renvatra.shewantsmedead.goldmedium.test"]);
		viewAskBuyGold.textGoldStep2Cost.text	= UnibillUtility.ItemToPrice(Unibiller.GetPurchasableItemById("se.renvatra.shewantsmedead.goldmedium.test"));

		viewAskBuyGold.textGoldStep3Amount.text	= string.Format("{0}", currency.mappings["se.renvatra.shewantsmedead.goldlarge.test"]);
		viewAskBuyGold.textGoldStep3Cost.text = UnibillUtility.ItemToPrice(Unibiller.GetPurchasableItemById("se.renvatra.shewantsmedead.goldlarge.test"));

		System.Collections.Generic.List<View> views = new System.Collections.Generic.List<View>(includeViews);
		views.Add(viewAskBuyGold);
		views.Add(moduleGUI.viewManager.GetView<ViewPointer>());

		moduleGUI.viewManager.SetShowingViews(views.ToArray());
	}
	void TryBuyGold(string goldID)
	{
		// Cleared first so a second tap cannot start a second purchase while the store state takes
		// over.
		ClearButtonCallbacks();

		PurchasableItem item = Unibiller.GetPurchasableItemById(goldID);

		// For example, 120 saved here and 620 read after a 500-gold pack lets the views count up
		// from 120 to 620.
		beforeBuyGoldAmount = (int)Unibiller.GetCurrencyBalance("Gold");

		// OnBuyGold handles the success callback, and both remaining callbacks reopen this dialog.
		ChangeState(new StateStoreTryBuy("StateAskBuyGold", item, OnBuyGold, ReturnHere, ReturnHere));
	}

	void OnBuyGold()
	{
		int afterBuyGoldAmount = (int)Unibiller.GetCurrencyBalance("Gold");

		// The same before/after pair drives all three views so their counters agree.
		viewGameRunning.PlayIncreaseGold(beforeBuyGoldAmount, afterBuyGoldAmount);
		viewSwagStore.PlayIncreaseGold(beforeBuyGoldAmount, afterBuyGoldAmount);
		viewAskBuyGold.PlayIncreaseGold(beforeBuyGoldAmount, afterBuyGoldAmount);

		ReturnHere();
	}

	void ReturnHere()
	{
		// A new instance runs PreloadRoutine and Begin again, which refreshes prices and the
		// balance and rebinds the buttons; time stays paused, so the level stays frozen.
		ChangeState(new StateAskBuyGold(levelName, returnToState, includeViews));
	}

	void ClearButtonCallbacks()
	{
		viewAskBuyGold.buttonGoldStep1.onReleaseInside =  (finger) =>
		{};
		viewAskBuyGold.buttonGoldStep2.onReleaseInside = (finger) =>
		{};
		viewAskBuyGold.buttonGoldStep3.onReleaseInside = (finger) =>
		{};
		viewAskBuyGold.buttonBack.onReleaseInside = (finger) => 
		{};
	}

	void ReturnToState()
	{
		ClearButtonCallbacks();

		// With a level loaded, the state change happens inside Resume after the out transition;
		// without one it happens at once.
		if(levelRoot != null)
			Resume();
		else
			ChangeState(returnToState);
	}

	void Pause()
	{
		if(session.sheTime.paused)
			return;

		gameRoot.player.Pause();
		
		foreach(TrapSpikeball ball in levelRoot.spikeBalls)
		{
			ball.Pause();
		}
		
		gameRoot.worldGUICamera.enabled = false;

		// Only pooled items currently in use are paused, and each is type-checked because the pool
		// yields plain Components.
		foreach(Component comp in gameRoot.poolFireball.poolHome.inUse)
		{
			if(comp is Fireball)
				(comp as Fireball).Pause();
		}

		foreach(Component comp in gameRoot.poolFireballLarge.poolHome.inUse)
		{
			if(comp is FireballLarge)
				(comp as FireballLarge).Pause();
		}

		session.sheTime.paused = true;

		Debug.Log("StateAskBuyGold::Pause::musicPlayer.Pause()");

		session.musicPlayer.Pause();
	}

	void Resume()
	{
		// Gameplay stays frozen until the dialog's out transition finishes, and only then is time
		// unpaused, music resumed and the state changed.
		viewAskBuyGold.TransitionOut(()=>
		{
			gameRoot.player.Resume();

			foreach(TrapSpikeball ball in levelRoot.spikeBalls)
			{
				ball.Resume();
			}
			
			foreach(Component comp in gameRoot.poolFireball.poolHome.inUse)
			{
				if(comp is Fireball)
					(comp as Fireball).StartOrResume();
			}
			
			foreach(Component comp in gameRoot.poolFireballLarge.poolHome.inUse)
			{
				if(comp is FireballLarge)
					(comp as FireballLarge).StartOrResume();
			}
			
			session.sheTime.paused = false;

			Debug.Log("StateAskBuyGold::Resume::musicPlayer.Play()");

			session.musicPlayer.Play();

			ChangeState(returnToState);
		});
	}
}
