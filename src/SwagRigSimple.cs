using UnityEngine;

/// <summary>
/// A rig with a single slot, its own transform (tombstones, checkpoints).
/// </summary>
public class SwagRigSimple : SwagRig
{
	public override Transform GetSlot(SwagItem.Category pCategory)
	{
		return transform;
	}
}
