using UnityEngine;

/// <summary>
/// The look of a swag item. Callers apply a clone of the item's prefab, which moves under the rig's
/// slot for its category.
/// </summary>
public class SwagItemPartCollection : MonoBehaviour
{
	public SwagItem.Category category;

	public void Apply(SwagRig pRig)
	{
		transform.SetParent(pRig.GetSlot(category), false);
		gameObject.SetActive(true);
	}

	public void Remove()
	{
		Destroy(gameObject);
	}
}
