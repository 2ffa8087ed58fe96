/*
 * Runs one in-app purchase of item and reports the outcome through optional success, cancel and
 * fail callbacks. Without internet access, a no-internet message is shown, and its button closes
 * the message and calls onFail. With access, the billing events are subscribed before the
 * connecting message appears, and the purchase starts once that message is in. A completion or
 * failure event unsubscribes and closes the message. It then calls onSuccess, or onFail or
 * onCancel depending on the failure reason.
 */
using UnityEngine;
using System;

public class StateStoreTryBuy : StateGUIBase
{
    private bool inPurchase = false;

    private string entry;
    private PurchasableItem item;
    private Action onSuccess;
    private Action onCancel;
    private Action onFail;

    private ViewInfoMessage viewInfoMessage;

    public StateStoreTryBuy(string entry, PurchasableItem item, Action onSuccess, Action onCancel, Action onFail)
    {
        this.entry = entry;
        this.item = item;
        this.onSuccess = onSuccess;
        this.onCancel = onCancel;
        this.onFail = onFail;
    }

    public override void Begin()
    {
        base.Begin();

        viewInfoMessage = moduleGUI.viewManager.GetView<ViewInfoMessage>();
        // Pressing the button while connecting does nothing.
        viewInfoMessage.button.onReleaseInside = (x) => 
        { 
        };

        if (CheckInternetConnection.HasAccessToInternet())
        {
            StartListeningToUnibiller();

            viewInfoMessage.TransitionIn(viewInfoMessage.keyConnecting, () =>
            {
                Unibiller.initiatePurchase(item, string.Empty);
            });
        }
        else
        {
            viewInfoMessage.TransitionIn(viewInfoMessage.keyNoInternet, () =>
            {
                viewInfoMessage.button.onReleaseInside = (x) =>
                {
                    viewInfoMessage.TransitionOut(null);
                    if (onFail != null)
                    {
                        onFail();
                    }
                };
            });
        }
    }

    private void StartListeningToUnibiller()
    {
        // inPurchase keeps subscriptions paired: a second start adds no duplicate handlers, and a
        // stop without a start removes nothing.
        if (inPurchase)
        {
            return;
        }
        inPurchase = true;
        Unibiller.onPurchaseCompleteEvent += OnPurchaseCompleteEvent;
        Unibiller.onPurchaseFailed += OnPurchaseFailed;
    }

    private void StopListeningToUnibiller()
    {
        if (!inPurchase)
        {
            return;
        }
        inPurchase = false;
        Unibiller.onPurchaseCompleteEvent -= OnPurchaseCompleteEvent;
        Unibiller.onPurchaseFailed -= OnPurchaseFailed;
    }

    private void OnPurchaseCancelled(Unibill.PurchaseFailedEvent failedEvent)
    {
        StopListeningToUnibiller();
        viewInfoMessage.TransitionOut(null);
    }

    private void OnPurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent)
    {
        StopListeningToUnibiller();
        viewInfoMessage.TransitionOut(null);

        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    private void OnPurchaseFailed(Unibill.PurchaseFailedEvent failedEvent)
    {
        StopListeningToUnibiller();
        viewInfoMessage.TransitionOut(null);

        // UserCancelled leads to onCancel, each other listed reason leads to onFail, and a reason
        // not listed calls neither callback.
        switch (failedEvent.Reason)
        {
            // Unknown reasons
            case Unibill.PurchaseFailureReason.PurchasingUnavailable:
            case Unibill.PurchaseFailureReason.ExistingPurchasePending:
            case Unibill.PurchaseFailureReason.ProductUnavailable:
            case Unibill.PurchaseFailureReason.SignatureInvalid:
            case Unibill.PurchaseFailureReason.Unknown:
            case Unibill.PurchaseFailureReason.UserAlreadyOwnsItem:
            case Unibill.PurchaseFailureReason.BillerUnavailable:
                if (onFail != null)
                {
                    onFail();
                }
                break;

            case Unibill.PurchaseFailureReason.UserCancelled:
                if (onCancel != null)
                {
                    onCancel();
                }
                break;
        }
    }

}
