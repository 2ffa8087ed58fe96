/*
 * Pauses a running level and offers the next flag tier for purchase. Preloading makes sure the
 * game and level scenes are loaded. Begin freezes the player, spike balls, fireballs, game time
 * and music. It then fills the view from the game design and owned tiers and shows it. Buying
 * hands over to a store state whose outcomes re-enter this state or, after the juice sequence,
 * return. Going back transitions the view out, resumes everything, then changes to the state given
 * at construction.
 */
using RenvaTra.Applications;
using System.Collections;
using UnityEngine;

/// <summary>
/// Pauses the level to sell the next flag tier, the way StateAskBuyLives sells lives.
/// </summary>
public class StateAskBuyFlags : StateGUIBase
{
	private string		levelName;
	private ApplicationState returnToState;
	private PurchasableItem nextFlagsTier;
	private bool		returnOnBuy;

	GameDesign			gameDesign;
	LevelRoot			levelRoot;
	GameRoot			gameRoot;

	ViewAskBuyFlags		viewAskBuyFlags;
	ViewGameRunning		viewGameRunning;

	public StateAskBuyFlags(string pLevelName, ApplicationState pReturnToState, bool pReturnOnBuy)
	{
		levelName		= pLevelName;
		returnToState	= pReturnToState;
		returnOnBuy		= pReturnOnBuy;
	}

	public override IEnumerable PreloadRoutine()
	{
		// The base preload is yielded as an enumerable, so the runner runs it to its end before
		// these scenes load.
		yield return base.PreloadRoutine();

		// Additive loads keep the scenes already open; a scene is loaded only if not already
		// loaded.
		yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) => {gameRoot = x;});
		yield return LoadOrGetScene<LevelRoot>(levelName, true, (x) => {levelRoot = x;});
	}

	public override void Begin()
	{
		base.Begin();

		// Pause uses gameRoot and levelRoot, set by the preload. It returns early while game time
		// is paused, so re-entering this state does not pause twice.
		Pause();

		gameDesign			= moduleGlobal.database.GetFirstAttribute<GameDesign>();
		viewAskBuyFlags		= moduleGUI.viewManager.GetView<ViewAskBuyFlags>();
		viewGameRunning		= moduleGUI.viewManager.GetView<ViewGameRunning>();

		viewAskBuyFlags.textFlagUpgrade.current = UnibillUtility.OwnedFlagTiers();
		// flagsForTier holds one entry for no tiers owned plus one per tier.
		viewAskBuyFlags.textFlagUpgrade.max = gameDesign.flagsForTier.Length - 1;
		viewAskBuyFlags.textFlagUpgrade.ApplyAllContexts();

		viewAskBuyFlags.buttonBack.onReleaseInside = (finger) => { ReturnToState(); };
		viewAskBuyFlags.buttonBuy.onReleaseInside = (finger) => { TryBuyNextFlagsTier(); };

		// Null when every tier is owned, which hides the buy button below.
		nextFlagsTier = UnibillUtility.GetNextFlagsTier();

		int flagsCurrentMax = gameDesign.GetMaxFlags();
		int flagsNextMax = gameDesign.GetMaxFlagsNextTier();

		viewAskBuyFlags.textFlagsCurrent.SetRange(flagsCurrentMax, flagsNextMax);
		viewAskBuyFlags.textFlagsMax.SetRange(flagsCurrentMax, flagsNextMax);

		// Every tier owned: no buy button, and the maxed loop plays.
		if(nextFlagsTier == null)
		{
			viewAskBuyFlags.textMaxFlagsCost.text = string.Empty;
			viewAskBuyFlags.textIncreaseNumber.text = string.Empty;
			viewAskBuyFlags.textShowIncreasedNumber.text = string.Empty;
			viewAskBuyFlags.animationInLoop.animationStateName = viewAskBuyFlags.animationMaxedLoop;
		}
		else
		{
			viewAskBuyFlags.textMaxFlagsCost.text = UnibillUtility.ItemToPrice(nextFlagsTier);
			// Shows the gain, e.g. 5 flags now and 8 at the next tier gives "+3".
			viewAskBuyFlags.textIncreaseNumber.text = string.Format("+{0}", flagsNextMax - flagsCurrentMax);
			viewAskBuyFlags.textShowIncreasedNumber.text = string.Format("+{0}", flagsNextMax - flagsCurrentMax);
		}
		viewAskBuyFlags.groupBuyButton.SetActive(nextFlagsTier != null);

		viewAskBuyFlags.sequenceAdLoop.Play();

		moduleGUI.viewManager.SetShowingViews(viewGameRunning, viewAskBuyFlags, moduleGUI.viewManager.GetView<ViewPointer>());
	}

	public override void End()
	{
		base.End();

		viewAskBuyFlags.sequenceAdLoop.SampleEnd();
		viewAskBuyFlags.sequenceAdLoop.Stop();
	}

	void TryBuyNextFlagsTier()
	{
		if(nextFlagsTier == null)
			return;

		// Cleared first so further taps on either button do nothing while the store state takes
		// over.
		ClearButtonCallbacks();

		// Success goes to OnBuyMaxFlags; both other outcomes re-enter this state anew.
		ChangeState(new StateStoreTryBuy("StateAskBuyFlags", nextFlagsTier, OnBuyMaxFlags, ReturnHere, ReturnHere));
	}

	void ReturnHere()
	{
		// A fresh instance re-reads owned tiers and prices; the game stays paused because Pause
		// returns early.
		ChangeState(new StateAskBuyFlags(levelName, returnToState, returnOnBuy));
	}

	void OnBuyMaxFlags()
	{
		if(viewAskBuyFlags.sequenceJuice.isPlaying)
			viewAskBuyFlags.sequenceJuice.Stop();

		viewAskBuyFlags.groupBuyButton.SetActive(false);

		viewAskBuyFlags.sequenceJuice.Play(()=>
		{
			int maxFlags = gameDesign.GetMaxFlags();
			// Flags left is the new maximum minus the flags already used this session.
			viewGameRunning.FormatFlagsText(maxFlags - session.gameSession.usedPoolFlags, maxFlags);
			if(returnOnBuy)
				ReturnToState();
			else
				ReturnHere();
		});
	}

	void ClearButtonCallbacks()
	{
		viewAskBuyFlags.buttonBuy.onReleaseInside = (finger) => {};
		viewAskBuyFlags.buttonBack.onReleaseInside = (finger) => {};
	}

	void ReturnToState()
	{
		ClearButtonCallbacks();

		// Callbacks are cleared first so the buttons do nothing during the view's transition out.
		Resume();
	}

	void Pause()
	{
		if(session.sheTime.paused)
			return;

		gameRoot.player.Pause();

		foreach(TrapSpikeball ball in levelRoot.spikeBalls)
			ball.Pause();

		gameRoot.worldGUICamera.enabled = false;

		// Only in-use pool entries are paused; the type check skips any other component in the
		// list.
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

		// Set last; this flag is what makes a later Pause return early.
		session.sheTime.paused = true;
		session.musicPlayer.Pause();
	}

	void Resume()
	{
		// Everything resumes and the state changes only after the view has finished transitioning
		// out.
		viewAskBuyFlags.TransitionOut(()=>
		{
			gameRoot.player.Resume();

			foreach(TrapSpikeball ball in levelRoot.spikeBalls)
				ball.Resume();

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
			session.musicPlayer.Play();

			// The runner re-runs the stored state's preload and Begin before it becomes current
			// again.
			ChangeState(returnToState);
		});
	}
}
