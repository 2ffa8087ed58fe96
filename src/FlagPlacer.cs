using System;
using UnityEngine;

/// <summary>
/// Sits on the player. A flag may be placed while the player stands on ground that does not move;
/// placing puts the flag at the player's feet and makes it the player's checkpoint.
/// </summary>
public class FlagPlacer : MonoBehaviour
{
	public Action onEnableFlagPlacing;
	public Action onDissableFlagPlacing;
	[SerializeField]
	private Checkpoint flag;
	private bool placing;

	public void SetGround(Transform pGround)
	{
		bool canPlace = pGround != null && pGround.GetComponentInParent<PlatformMoving>() == null;
		if(canPlace != placing)
		{
			placing = canPlace;
			(placing ? onEnableFlagPlacing : onDissableFlagPlacing)?.Invoke();
		}
	}

	public bool Place()
	{
		if(placing)
		{
			flag.transform.position = transform.position;
			GetComponent<Player>().currentCheckpoint = flag;
		}
		return placing;
	}
}
