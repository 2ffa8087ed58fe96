using UnityEngine;

/// <summary>
/// A moving platform that keeps still until the player first touches it.
/// </summary>
public class PlatformMovingTriggered : PlatformMoving
{
	private bool triggered;

	void OnTriggerEnter2D(Collider2D pOther)
	{
		triggered |= pOther.GetComponentInParent<Player>() != null;
	}

	protected override bool IsBeatTrue()
	{
		return triggered && base.IsBeatTrue();
	}

	public override void Reset()
	{
		base.Reset();
		triggered = false;
	}
}
