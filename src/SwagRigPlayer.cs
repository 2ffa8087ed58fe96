using UnityEngine;

/// <summary>
/// The player's rig: one slot for each body category, indexed by SwagItem.Category (HAND to TORSO).
/// </summary>
public class SwagRigPlayer : SwagRig
{
	public Transform[] slots;

	public override Transform GetSlot(SwagItem.Category pCategory)
	{
		return slots[(int)pCategory];
	}
}
