// Stands in for Unibill's PurchaseEvent: a completed purchase (none completes here).
namespace Unibill;

public class PurchaseEvent { }
