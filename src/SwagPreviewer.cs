using UnityEngine;

/// <summary>
/// Shows one item on a rig while it is previewed, or while it is equipped and no other item of its
/// category is previewed.
/// </summary>
public class SwagPreviewer : MonoBehaviour
{
	public SwagRig rig;
	public SwagInventory swagInventory;
	public SwagItem listenTo;
	private SwagItemPartCollection shown;

	public void AddPreviewListeners()
	{
		swagInventory.onPreviewChanged += Synch;
	}

	public void Synch()
	{
		SwagItem preview = swagInventory.previewItem;
		bool show = preview != null && preview.category == listenTo.category ? preview == listenTo : swagInventory.GetCurrentInSlotSlot(listenTo.category) == listenTo;
		if (shown != null) shown.Remove();
		shown = show ? Instantiate(listenTo.partCollection) : null;
		if (shown != null) shown.Apply(rig);
	}
}
