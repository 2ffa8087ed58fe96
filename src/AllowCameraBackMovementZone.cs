using UnityEngine;

/// <summary>
/// While the player is inside this object's trigger, the follow camera may go back left to the
/// trigger's left edge.
/// </summary>
public class AllowCameraBackMovementZone : MonoBehaviour
{
	public FollowCamera followCamera;
	private float restoreMinX;

	void OnTriggerEnter2D(Collider2D pOther)
	{
		if(pOther.GetComponent<Player>() != null)
		{
			restoreMinX = followCamera.minX;
			followCamera.minX = Mathf.Min(restoreMinX, GetComponent<Collider2D>().bounds.min.x);
		}
	}

	void OnTriggerExit2D(Collider2D pOther)
	{
		if(pOther.GetComponent<Player>() != null)
		{
			followCamera.minX = restoreMinX;
		}
	}
}
