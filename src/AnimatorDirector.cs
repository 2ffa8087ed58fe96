/*
 * Switches the level's animated tick receivers on and off by their horizontal distance to a
 * target. Setup must run before Tick, and Tick is called again to follow the target.
 */
using UnityEngine;
using RenvaTra.Signals;

/// <summary>
/// Keeps the level's animated tick receivers active only while they are near the target.
/// </summary>
public class AnimatorDirector : MonoBehaviour
{
	[SerializeField]
	private float activeDistance = 30f;
	private Transform target;
	private TickReceiverAnimator[] receivers;
	private bool[] active;

	public void Setup(Transform pTarget)
	{
		target = pTarget;
		receivers = transform.root.GetComponentsInChildren<TickReceiverAnimator>(true);
		active = new bool[receivers.Length];
		// Every receiver starts deactivated to match the all-false flags, so the first Tick
		// activates just the near ones.
		foreach(TickReceiverAnimator receiver in receivers)
		{
			receiver.Deactivate();
		}
		Tick();
	}

	public void Tick()
	{
		for(int i = 0; i < receivers.Length; i++)
		{
			bool near = Mathf.Abs(receivers[i].transform.position.x - target.position.x) < activeDistance;
			if(near != active[i])
			{
				active[i] = near;
				if(near)
				{
					receivers[i].Activate();
				}
				else
				{
					receivers[i].Deactivate();
				}
			}
		}
	}
}
