// Stands in for Unibill's PurchaseEvent: a completed purchase.
namespace Unibill;

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }

	public PurchaseEvent(PurchasableItem pItem)
	{
		PurchasedItem = pItem;
	}
}
