using UnityEngine;

/// <summary>
/// A piece of swag: its slot, price and look, and how far the player has got with it.
/// </summary>
public class SwagItem : ScriptableObject
{
	public enum Category
	{
		HAND,
		HAT,
		LEG,
		SHOE,
		SPECIAL,
		TORSO,
		TOMBSTONE,
		CHECKPOINT
	}

	public enum Availability
	{
		LOCKED,
		WAITING_FOR_UNLOCK,
		NOT_UNLOCKED_NOT_BOUGHT,
		UNLOCKED_NOT_BOUGHT,
		BOUGHT
	}

	public Category category;
	public int cost;
	public bool invisible;
	public SwagItemPartCollection partCollection;
	public Availability availability;

	public bool onSale { get; private set; }
	public bool onSaleAd { get; private set; }

	public void TagForUnlocking()
	{
		availability = Availability.WAITING_FOR_UNLOCK;
	}

	public void Unlock()
	{
		availability = Availability.UNLOCKED_NOT_BOUGHT;
	}

	public void BeginSale()
	{
		onSale = true;
	}

	public void EndSale()
	{
		onSale = false;
	}

	public void BeginSaleAd()
	{
		onSaleAd = true;
	}

	public void EndSaleAd()
	{
		onSaleAd = false;
	}
}
