// Stands in for Unibill's PurchaseFailedEvent: a purchase that did not go through, and why.
namespace Unibill;

public class PurchaseFailedEvent
{
	public PurchaseFailureReason Reason { get; private set; }

	public PurchaseFailedEvent(PurchaseFailureReason pReason)
	{
		Reason = pReason;
	}
}
