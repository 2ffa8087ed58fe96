/*
 * Runs the swag store screen as an application state. Begin merges requested and inventory items
 * waiting for unlock, then builds a timed chain that swipes to each locked item and unlocks it,
 * swipes to sale items, and only at its end enables arrows, item buttons and the drag, gold and
 * buy handlers. Update steps an ads chain first and skips everything else while it holds events.
 * Otherwise it reads tab input, steps the unlock chain, and turns finger drags and held arrows
 * into view swipes. Paths leaving the store clear button handlers first, and End finishes pending
 * unlocks, ends sales and saves.
 */
using System.Collections.Generic;
using RenvaTra.Applications;
using RenvaTra.ChainReactions;
using RenvaTra.MultiTouch;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;

public class StateSwagStore : StateGUIBase
{
    /// <summary>
    /// Chooses which of the three return icons Begin enables on the store view; only the matching
    /// one is shown.
    /// </summary>
    public enum Icon
    {
        NEXT,
        CAKE,
        HOME
    }

    // # Attributes.

    [CanBeNull] private SelectableButton currentlySelectedButton;
    private ViewPointer viewPointer;
    // # Views.
    private ViewSwagStore viewSwagStore;
    private ViewWallpaper viewWallPaper;
    private ViewGameRunning viewGameRunning;

    // # Misc.
    private ApplicationState returnToState;
    /// <summary>
    /// Item on sale for this visit. Begin swipes to it and calls BeginSale as a chain step, End
    /// calls EndSale, and every StateSwagStore built from this one passes it on.
    /// </summary>
    private SwagItem discountItem;
    /// <summary>
    /// Item discounted after a finished ad. Unlike discountItem, its BeginSaleAd runs at once in
    /// Begin, and only the swipe to it waits in the chain.
    /// </summary>
    private SwagItem adDiscountItem;
    /// <summary>
    /// Built fresh in each Begin and set to null by its own last step or by FinishUnlockChain.
    /// While it is non-null, the swipe and unlock intro is still running and the item buttons stay
    /// disabled.
    /// </summary>
    private ChainReaction unlockChain;
    /// <summary>
    /// Holds the ad reward sequence. While it has events, Update returns right after stepping it,
    /// so no other input or swiping is handled.
    /// </summary>
    private readonly ChainReaction adsChainReaction = new ChainReaction();
    /// <summary>
    /// Begin replaces this with the merged requested and inventory unlocks whenever that merged
    /// list is non-empty.
    /// </summary>
    private SwagItem[] unlocks;
    private Icon icon = Icon.NEXT;

    //Input data.
    private bool swipeLeft;
    private bool swipeRight;
    /// <summary>
    /// Held-arrow direction last seen by Swipe: +1 for left only, -1 for right only, 0 for none or
    /// both.
    /// </summary>
    private int swipeValue;
    /// <summary>
    /// Seconds the current swipeValue has lasted. It is zeroed on every direction change and
    /// compared with swipeTapMaxTime to tell a tap from a hold.
    /// </summary>
    private float swipeTimer;

    //Mouse data.
    [CanBeNull] private FingerSession currentSwipeFinger;
    private float previousFingerPosX;
    /// <summary>
    /// World-space x of the dragging finger on the previous frame, used to get the per-frame drag
    /// delta.
    /// </summary>
    private float previousFingerWorldPosX;
    /// <summary>
    /// Total absolute drag distance since BeginSwipe. Drag deltas become swipe speed only once this
    /// reaches swipeWarmupDeadzone, so small movement at touch-down does not move the store.
    /// </summary>
    private float swipeWarmup;
    /// <summary>
    /// Last drag speed while the finger was down; after release the speed decays from this value
    /// toward zero.
    /// </summary>
    private float swipeSpeedFinger;
    private float swipeSpeed;
    private float swipeDecayTimer;
    /// <summary>
    /// Candidates for the ad reward discount, filled in Begin only when an ad is ready; OnAdsEnd
    /// picks one of them at random.
    /// </summary>
    private readonly List<SwagItem> possibleAdDiscounts = new List<SwagItem>();
    
    #region States Implementation

    public StateSwagStore(ApplicationState returnToState, SwagItem discountItem = null,
                          SwagItem[] unlocks = null, Icon icon = Icon.NEXT,
                          SwagItem adDiscountItem = null)
    {
        this.returnToState = returnToState;
        this.discountItem = discountItem;
        this.unlocks = unlocks;
        this.icon = icon;
        this.adDiscountItem = adDiscountItem;
    }

    public override void Begin()
    {
        base.Begin();

        // Requested unlocks come first, then inventory items waiting for unlock; an inventory item
        // already requested is not added again.
        List<SwagItem> unlocksList = new List<SwagItem>();
        
        // Add requested unlocks.
        if (unlocks != null)
        {
            unlocksList.AddRange(unlocks);
        }
        
        // Add inventory unlocks.
        SwagItem[] newInventoryUnlocks = session.swagInventory.GetAll(SwagItem.Availability.WAITING_FOR_UNLOCK);

        if (newInventoryUnlocks != null)
        {
            for (int i = 0; i < newInventoryUnlocks.Length; i++)
            {
                if (!unlocksList.Contains(newInventoryUnlocks[i]))
                {
                    unlocksList.Add(newInventoryUnlocks[i]);
                }
            }
        }

        // When both sources are empty, unlocks keeps its constructor value, which may be null.
        if (unlocksList.Count > 0)
        {
            unlocks = unlocksList.ToArray();
        }        
        
        viewPointer = moduleGUI.viewManager.GetView<ViewPointer>();
        viewSwagStore = moduleGUI.viewManager.GetView<ViewSwagStore>();
        viewWallPaper = moduleGUI.viewManager.GetView<ViewWallpaper>();
        viewGameRunning = moduleGUI.viewManager.GetView<ViewGameRunning>();

        // Set correct return icon.
        viewSwagStore.iconNext.enabled = icon == Icon.NEXT;
        viewSwagStore.iconCake.enabled = icon == Icon.CAKE;
        viewSwagStore.iconHome.enabled = icon == Icon.HOME;

        // Set up data.
        viewSwagStore.tickingCurrentGold.text.text = ((int)Unibiller.GetCurrencyBalance("Gold")).ToString();

        // Reset data.
        viewSwagStore.DissableArrows();

        // Item buttons stay disabled until the last step of the unlock chain enables them, so the
        // player cannot act during the unlock animation.
        for (int i = 0; i < viewSwagStore.swagButtons.Length; ++i)
        {
            viewSwagStore.swagButtons[i].dissabled = true;
        }

        // Setup focus to requested unlocks.
        unlockChain = new ChainReaction();

        // If the store view is hidden, the chain starts with a delay as long as the view's
        // in-sequence.
        if (viewSwagStore.state == View.State.HIDING)
        {
            unlockChain.AddDelay(viewSwagStore.sequenceIn.sequence.length);
            viewSwagStore.sequenceOut.SampleEnd();
        }

        if (unlocks != null)
        {
            for (int i = 0; i < unlocks.Length; ++i)
            {
                // Only items not yet unlocked get animated steps: swipe to the item, wait, call
                // Unlock, wait again. For example, two such items queue eight events in that
                // order.
                if (unlocks[i].availability == SwagItem.Availability.NOT_UNLOCKED_NOT_BOUGHT ||
                    unlocks[i].availability == SwagItem.Availability.WAITING_FOR_UNLOCK)
                {
                    // Copies the loop variable for the Unlock lambda, which runs later from the
                    // chain; without the copy, every lambda would read the final value of i.
                    int index = i;
                    // Button positions are computed now, while the chain is built, not when the
                    // step runs.
                    float swipeTo = -viewSwagStore.GetXPositionOffItemButton(unlocks[index]);
                    unlockChain.AddAction(() => viewSwagStore.SwipeTo(swipeTo));
                    unlockChain.AddDelay(viewSwagStore.GetUnlockSwipeWait());
                    unlockChain.AddAction(() => unlocks[index].Unlock());
                    unlockChain.AddDelay(viewSwagStore.unlockDelay);
                }
            }
        }

        if (discountItem != null)
        {
            float swipeTo = -viewSwagStore.GetXPositionOffItemButton(discountItem);
            unlockChain.AddAction(() => viewSwagStore.SwipeTo(swipeTo));
        }

        viewSwagStore.inventory.currentDiscountItem = discountItem;

        if (discountItem != null)
        {
            unlockChain.AddAction(() => discountItem.BeginSale());
        }

        viewSwagStore.inventory.currentAdDiscountItem = adDiscountItem;
        
        if (adDiscountItem != null)
        {
            float swipeTo = -viewSwagStore.GetXPositionOffItemButton(adDiscountItem);
            unlockChain.AddAction(() => viewSwagStore.SwipeTo(swipeTo));
            // Runs right away rather than as a chain step, so the ad sale is active before the
            // swipe reaches the item.
            adDiscountItem.BeginSaleAd();
        }

        // Only after every swipe and unlock does this step re-enable arrows and item buttons and
        // wire the background drag, gold and buy handlers.
        unlockChain.AddAction(() =>
        {
            viewSwagStore.EnableArrows();

            for (int i = 0; i < viewSwagStore.swagButtons.Length; ++i)
            {
                viewSwagStore.swagButtons[i].dissabled = false;
            }

            viewSwagStore.buttonBackground.onPressed = BeginSwipe;
            // A release inside or outside the background both end the drag.
            viewSwagStore.buttonBackground.onReleaseOutside = viewSwagStore.buttonBackground.onReleaseInside = EndSwipe;
            viewSwagStore.buttonGold.onReleaseInside = finger => { GotoGoldStore(); };
            viewSwagStore.buttonBuy.onReleaseInside = finger => { TryBuyCurrentPreviewItem(); };
        });

        // The final step drops the chain, so Update stops stepping it and FinishUnlockChain finds
        // nothing left to run.
        unlockChain.AddAction(() =>
        {
            unlockChain.Clear();
            unlockChain = null;
        });

        // Exit is wired at once, so the player can leave while the unlock chain is still running.
        viewSwagStore.buttonExit.onReleaseInside = finger => ReturnToState();

        // On PS4 this state sets no arrow enable or disable hooks, so the on-screen arrow buttons
        // get no swipe handlers from here; BeginSwipe also ignores drags there.
        if (Application.platform != RuntimePlatform.PS4)
        {
            viewSwagStore.onEnableLeft = OnEnableLeft;
            viewSwagStore.onDissableLeft = OnDissableLeft;
            viewSwagStore.onEnableRight = OnEnableRight;
            viewSwagStore.onDissableRight = OnDissableRight;
        }

        // If the wallpaper is hidden, it transitions in first and the store and pointer are shown
        // after that; otherwise all three are shown at once.
        if (viewWallPaper.state == View.State.HIDING)
        {
            viewWallPaper.TransitionIn(() =>
            {
                moduleGUI.viewManager.SetShowingViews(new View[]
                {
                    viewWallPaper,
                    viewSwagStore,
                    viewPointer
                });
            });
        }
        else
        {
            moduleGUI.viewManager.SetShowingViews(new View[]
            {
                viewWallPaper,
                viewSwagStore,
                viewPointer
            });
        }
        
        // Offer an ad discount on a locked or not yet bought item when an ad is ready.
        if (Advertisement.IsReady())
        {
            possibleAdDiscounts.AddRange(session.swagInventory.GetAll(SwagItem.Availability.WAITING_FOR_UNLOCK));
            possibleAdDiscounts.AddRange(session.swagInventory.GetAll(SwagItem.Availability.UNLOCKED_NOT_BOUGHT));
            // The item already on sale is removed so the ad reward does not pick it.
            if (discountItem != null && possibleAdDiscounts.Contains(discountItem))
            {
                possibleAdDiscounts.Remove(discountItem);
            }

            // The watch-ad button is shown only when an ad is ready and at least one candidate
            // remains.
            if (possibleAdDiscounts.Count > 0)
            {
                viewSwagStore.buttonWatchAd.onReleaseInside = OnWatchAd;
                viewSwagStore.buttonWatchAd.gameObject.SetActive(true);
            }
            else
            {
                viewSwagStore.buttonWatchAd.gameObject.SetActive(false);
            }
        }
        else
        {
            viewSwagStore.buttonWatchAd.gameObject.SetActive(false);
        }

        // Exit is the starting selection, and the selection marker follows it.
        currentlySelectedButton = viewSwagStore.buttonExit;
        currentlySelectedButton.Select(null, SelectableButton.Direction.Down);
        viewSwagStore.selectionMarker.target = currentlySelectedButton.transform;
    }

    public override void Update()
    {
        base.Update();
        // The ads chain runs first. While it still holds events, tab input, the unlock chain and
        // all swiping are skipped for this frame.
        adsChainReaction.Update();
        if (adsChainReaction.Count > 0)
        {
            return;
        }
        
        // Tab presses only act while the arrows are enabled. BeginSwipe disables them, so tabs are
        // ignored during a finger drag.
        if (!viewSwagStore.arrowsDissabled)
        {
            if (session.input.TabLeft.WasPressed)
            {
                StartSwipeLeft();
            }
            else if (swipeLeft && session.input.TabLeft.WasReleased)
            {
                StopSwipeLeft();
            }

            if (session.input.TabRight.WasPressed)
            {
                StartSwipeRight();
            }
            else if (swipeRight && session.input.TabRight.WasReleased)
            {
                StopSwipeRight();
            }
        }

        // The unlock chain waits while the store's in-sequence plays, so no swipe or unlock step
        // starts before the view has finished appearing.
        if (unlockChain != null && !viewSwagStore.sequenceIn.isPlaying)
        {
            unlockChain.Update();
        }

        if (currentSwipeFinger != null)
        {
            Vector2 mousePosition = currentSwipeFinger.GetPosition();
            // The screen position is mapped through the store view's own camera, so the delta is
            // in that view's world units.
            float currentFingerWorldPosX = viewSwagStore.GetComponent<Camera>().ScreenToWorldPoint(mousePosition).x;
            float mouseDelta = currentFingerWorldPosX - previousFingerWorldPosX;
            swipeWarmup += Mathf.Abs(mouseDelta);

            // Until the deadzone is reached, swipeSpeed keeps its previous value. Example: with a
            // deadzone of 0.5 and deltas of 0.2 per frame, warmup reaches 0.6 on the third frame,
            // which sets speed to 0.2.
            if (swipeWarmup >= viewSwagStore.swipeWarmupDeadzone)
            {
                swipeSpeed = swipeSpeedFinger = mouseDelta;
            }

            previousFingerPosX = mousePosition.x;
            previousFingerWorldPosX = currentFingerWorldPosX;
        }
        else if (viewSwagStore.swipeDecayTime > 0.0f)
        {
            swipeDecayTimer += Time.deltaTime;
            swipeSpeed = Mathf.Lerp(
                swipeSpeedFinger,
                0.0f,
                viewSwagStore.swipeDecayCurve.Evaluate(swipeDecayTimer / viewSwagStore.swipeDecayTime));
        }
        else
        {
            // A decay time of zero or less stops the strip as soon as the finger lifts.
            swipeSpeed = 0.0f;
        }

        // Drag or decay speed is applied every frame, even when it is zero; Swipe then applies any
        // held-arrow motion.
        viewSwagStore.Swipe(swipeSpeed);

        Swipe();
    }

    public override void End()
    {
        base.End();

        // Running the remaining chain steps here means pending Unlock and BeginSale calls still
        // happen before the sale ends and the session is saved below.
        FinishUnlockChain();

        if (discountItem != null)
        {
            discountItem.EndSale();
        }

        if (adDiscountItem != null)
        {
            adDiscountItem.EndSaleAd();
        }
        
        // Saving uses the levels of the first GameDesign attribute in the global database.
        session.SaveAll(moduleGlobal.database.GetFirstAttribute<GameDesign>().levels);
    }

    private void ReturnToState()
    {
        // What is left of the unlock chain runs now, so its last step cannot wire the buttons
        // again during the exit transition.
        FinishUnlockChain();
        ClearButtonCallbacks();
        // Clears the inventory's preview item before leaving.
        session.swagInventory.SetPreviewItem(null);
        // The state changes only once the store's out transition completes.
        viewSwagStore.TransitionOut(() => { ChangeState(returnToState); });
    }

    /// <summary>
    /// Runs what is left of the unlock chain at once and drops it.
    /// </summary>
    private void FinishUnlockChain()
    {
        if (unlockChain != null)
        {
            // This can run the chain's own last step, which clears the chain and sets unlockChain
            // to null, so the field is checked again before Clear.
            unlockChain.DoBeginOnAllRemainingEvents();

            if (unlockChain != null)
            {
                unlockChain.Clear();
            }
            unlockChain = null;
        }
    }

    #endregion

    #region Logic

    private void StartSwipeLeft()
    {
        // Only the first held arrow gives an initial jump. Pressing the other arrow while one is
        // held only sets its flag, and Swipe then sees the two as cancelling out.
        if (!swipeLeft && !swipeRight)
        {
            viewSwagStore.Swipe(viewSwagStore.swipeInitialJumpStrenght);
        }

        swipeLeft = true;
    }

    private void StopSwipeLeft()
    {
        if (!swipeLeft)
        {
            return;
        }

        swipeLeft = false;

        // A release with no other arrow held, within swipeTapMaxTime of the last direction change,
        // counts as a tap and adds one extra push. With a max time of 0.2, a release after 0.1 s
        // gives the push and a release after 0.3 s does not.
        if (!swipeRight && swipeTimer < viewSwagStore.swipeTapMaxTime)
        {
            viewSwagStore.Swipe(viewSwagStore.swipeTapStrenght);
        }
    }

    private void StartSwipeRight()
    {
        if (!swipeLeft && !swipeRight)
        {
            viewSwagStore.Swipe(-viewSwagStore.swipeInitialJumpStrenght);
        }

        swipeRight = true;
    }

    private void StopSwipeRight()
    {
        if (!swipeRight)
        {
            return;
        }

        swipeRight = false;

        // Mirrors StopSwipeLeft with the tap strength negated.
        if (!swipeLeft && swipeTimer < viewSwagStore.swipeTapMaxTime)
        {
            viewSwagStore.Swipe(-viewSwagStore.swipeTapStrenght);
        }
    }

    private void Swipe()
    {
        // Left counts +1 and right -1, so holding both gives 0 and nothing moves.
        int currentSwipeValue = 0;

        if (swipeLeft)
        {
            currentSwipeValue++;
        }

        if (swipeRight)
        {
            currentSwipeValue--;
        }

        // Update calls the StopSwipe methods before this, so they still read the full hold time
        // before the release zeroes the timer here.
        swipeTimer += Time.deltaTime;

        if (currentSwipeValue != swipeValue)
        {
            swipeTimer = 0.0f;
            swipeValue = currentSwipeValue;
        }

        if (currentSwipeValue == 0)
        {
            return;
        }

        if (swipeValue < 0)
        {
            // The smooth swipe gets the hold time, so its motion can change the longer the arrow
            // is held.
            viewSwagStore.SwipeRightSmooth(swipeTimer);
        }
        else if (swipeValue > 0)
        {
            viewSwagStore.SwipeLeftSmooth(swipeTimer);
        }
    }

    private void TryBuySet(string unibillID)
    {
        // Both outcomes return to a new store with the same return state, discount item and
        // unlocks. Icon and ad discount item are not passed, so they fall back to Icon.NEXT and
        // null.
        ClearButtonCallbacks();
        System.Action SuccessCallback = () => ChangeState(new StateSwagStore(returnToState, discountItem, unlocks));
        System.Action FailCallback = () => ChangeState(new StateSwagStore(returnToState, discountItem, unlocks));
        ChangeState(new StateStoreTryBuy("StateSwagStore",
                                                Unibiller.GetPurchasableItemById(unibillID),
                                                SuccessCallback, FailCallback, FailCallback));
    }

    private void TryBuyCurrentPreviewItem()
    {
        SwagItem current = viewSwagStore.inventory.previewItem;

        if (current == null)
        {
            Debug.LogWarning("Managed to request buy on item null");
            return;
        }

        // The balance before debiting is kept so the ticking counter and the game view can animate
        // from the old amount to the new one.
        int currentGold = (int)Unibiller.GetCurrencyBalance("Gold");

        // The item is bought only after the debit succeeds; when DebitBalance returns false, the
        // player is sent to the gold store instead.
        if (Unibiller.DebitBalance("Gold", viewSwagStore.inventory.GetCost(current)))
        {
            int currentGoldNew = (int)Unibiller.GetCurrencyBalance("Gold");
            viewSwagStore.tickingCurrentGold.SetRange(currentGold, currentGoldNew);
            viewSwagStore.sequenceDecreaseGold.Play();
            viewSwagStore.inventory.Buy(current);
            viewGameRunning.PlayDecreaseGold(currentGold, currentGoldNew);
        }
        else
        {
            GotoGoldStore();
        }
    }

    /// <summary>
    /// The return state leaves out unlocks so they are not animated again on return; the icon and
    /// both discount items are kept.
    /// </summary>
    private void GotoGoldStore()
    {
        // Handlers are cleared first, so no store button acts while the next state takes over.
        ClearButtonCallbacks();
        ChangeState(
            new StateAskBuyGold(string.Empty,
                new StateSwagStore(returnToState, discountItem, null, icon, adDiscountItem), new View[] {viewWallPaper, viewSwagStore}));
    }

    #endregion

    #region Callbacks For Buttons

    public void OnEnableLeft()
    {
        // Pressing or sliding onto the button starts the left swipe, and releasing anywhere or
        // sliding off stops it, so dragging off the button acts like letting go.
        viewSwagStore.buttonLeft.onPressed = viewSwagStore.buttonLeft.onSlideIn = finger => { StartSwipeLeft(); };

        viewSwagStore.buttonLeft.onReleaseInside = viewSwagStore.buttonLeft.onReleaseOutside =
            viewSwagStore.buttonLeft.onSlideOut = finger => { StopSwipeLeft(); };
    }

    public void OnDissableLeft()
    {
        // Handlers become no-ops rather than null. onReleaseOutside keeps StopSwipeLeft, which
        // then returns early because swipeLeft is cleared below.
        viewSwagStore.buttonLeft.onPressed = finger => { };
        viewSwagStore.buttonLeft.onSlideIn = finger => { };
        viewSwagStore.buttonLeft.onReleaseInside = finger => { };
        viewSwagStore.buttonLeft.onSlideOut = finger => { };
        swipeLeft = false;
    }

    public void OnEnableRight()
    {
        viewSwagStore.buttonRight.onPressed = viewSwagStore.buttonRight.onSlideIn = finger => { StartSwipeRight(); };

        viewSwagStore.buttonRight.onReleaseInside = viewSwagStore.buttonRight.onReleaseOutside =
            viewSwagStore.buttonRight.onSlideOut = finger => { StopSwipeRight(); };
    }

    public void OnDissableRight()
    {
        // Mirrors OnDissableLeft for the right arrow and swipeRight.
        viewSwagStore.buttonRight.onPressed = finger => { };
        viewSwagStore.buttonRight.onSlideIn = finger => { };
        viewSwagStore.buttonRight.onReleaseInside = finger => { };
        viewSwagStore.buttonRight.onSlideOut = finger => { };
        swipeRight = false;
    }

    private void ClearButtonCallbacks()
    {
        // Replaces the action handlers of the watch-ad, buy, exit, gold and arrow buttons with
        // no-ops. The background drag handlers and the arrows' onReleaseOutside stay as they are.
        viewSwagStore.buttonWatchAd.onReleaseInside = finger => { };
        viewSwagStore.buttonBuy.onReleaseInside = finger => { };
        viewSwagStore.buttonExit.onReleaseInside = finger => { };
        viewSwagStore.buttonGold.onReleaseInside = finger => { };
        viewSwagStore.buttonLeft.onPressed = finger => { };
        viewSwagStore.buttonLeft.onSlideIn = finger => { };
        viewSwagStore.buttonLeft.onReleaseInside = finger => { };
        viewSwagStore.buttonLeft.onSlideOut = finger => { };
        viewSwagStore.buttonRight.onPressed = finger => { };
        viewSwagStore.buttonRight.onSlideIn = finger => { };
        viewSwagStore.buttonRight.onReleaseInside = finger => { };
        viewSwagStore.buttonRight.onSlideOut = finger => { };
    }

    private void BeginSwipe(FingerSession pSession)
    {
        // Drags are ignored on PS4 and for a null finger. A new finger replaces any current one
        // and restarts the warmup.
        if (pSession == null || Application.platform == RuntimePlatform.PS4)
        {
            return;
        }

        currentSwipeFinger = pSession;
        swipeWarmup = 0.0f;
        swipeSpeedFinger = 0.0f;

        // Get mouse position.
        Vector2 mousePosition = currentSwipeFinger.GetPosition();
        previousFingerPosX = mousePosition.x;
        // The start position is recorded so the first delta in Update is measured from touch-down.
        previousFingerWorldPosX = viewSwagStore.GetComponent<Camera>().ScreenToWorldPoint(mousePosition).x;

        // Arrows are disabled for the drag, which also makes Update ignore tab input.
        viewSwagStore.DissableArrows();
    }

    private void EndSwipe(FingerSession pSession)
    {
        // Only the finger that started the drag can end it; releases of other fingers are ignored.
        if (pSession != currentSwipeFinger)
        {
            return;
        }

        // Zeroing the decay timer starts the slow-down from swipeSpeedFinger on the next Update.
        swipeDecayTimer = 0.0f;
        currentSwipeFinger = null;

        viewSwagStore.EnableArrows();
    }
    
    private void OnWatchAd(FingerSession fingerSession)
    {
        ClearButtonCallbacks();
        // The reward sequence is queued on the ads chain, which blocks other input in Update until
        // it is empty; OnAdsEnd receives the result.
        adsChainReaction.AddEnumerable(SWMDAds.RewardSequence(OnAdsEnd));
    }

    private void OnAdsEnd(ShowResult result)
    {
        // Both outcomes rebuild the store without unlocks. A finished ad picks a random candidate:
        // three candidates give Random.Range(0, 3), an index from 0 to 2.
        if (result == ShowResult.Finished)
        {
            ChangeState(new StateSwagStore(returnToState, discountItem, null, icon, possibleAdDiscounts[Random.Range(0, possibleAdDiscounts.Count)]));
        }
        else
        {
            ChangeState(new StateSwagStore(returnToState, discountItem, null, icon, null));
        }
    }

    #endregion
}
