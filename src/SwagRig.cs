using UnityEngine;

/// <summary>
/// Something that wears swag: gives the transform that holds the look of each category.
/// </summary>
public abstract class SwagRig : MonoBehaviour
{
	public abstract Transform GetSlot(SwagItem.Category pCategory);
}
