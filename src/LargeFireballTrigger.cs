using UnityEngine;

/// <summary>
/// Launches one large fireball from fireFromTransform when the player enters its trigger; fires
/// again only after ResetTrigger.
/// </summary>
public class LargeFireballTrigger : MonoBehaviour
{
	public Transform fireFromTransform;
	private bool fired;

	public void ResetTrigger()
	{
		fired = false;
	}

	void OnTriggerEnter2D(Collider2D pOther)
	{
		if(fired || pOther.GetComponent<Player>() == null)
		{
			return;
		}
		fired = true;
		FindObjectOfType<GameRoot>().poolFireballLarge.Fetch().transform.position = fireFromTransform.position;
	}
}
