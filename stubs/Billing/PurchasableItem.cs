// Stands in for Unibill's PurchasableItem: a catalogue entry.
public class PurchasableItem
{
	public string Id;
	public string name;
	public string localizedPriceString;
}
