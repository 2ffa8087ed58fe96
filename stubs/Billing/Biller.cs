// Stands in for Unibill's Biller: holds the inventory database.
public class Biller
{
	public InventoryDatabase InventoryDatabase { get; private set; }

	public Biller(InventoryDatabase pDatabase)
	{
		InventoryDatabase = pDatabase;
	}
}
