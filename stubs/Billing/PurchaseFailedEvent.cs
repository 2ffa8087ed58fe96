// Stands in for Unibill's PurchaseFailedEvent: a purchase that did not go through, and why.
namespace Unibill;

public class PurchaseFailedEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public PurchaseFailureReason Reason { get; private set; }

	public PurchaseFailedEvent(PurchasableItem pItem, PurchaseFailureReason pReason)
	{
		PurchasedItem = pItem;
		Reason = pReason;
	}
}
