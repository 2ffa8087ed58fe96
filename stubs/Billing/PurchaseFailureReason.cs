// Stands in for Unibill's PurchaseFailureReason.
namespace Unibill;

public enum PurchaseFailureReason
{
	PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, Unknown, UserAlreadyOwnsItem, BillerUnavailable, UserCancelled
}
