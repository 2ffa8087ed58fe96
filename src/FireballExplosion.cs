using UnityEngine;

/// <summary>
/// A fireball's explosion: shows for duration seconds, then returns itself to its pool.
/// </summary>
public class FireballExplosion : MonoBehaviour
{
	[SerializeField]
	private float duration = 0.5f;
	private PoolFireballExplosion pool;
	private float timeLeft;

	public void Activate(PoolFireballExplosion pPool)
	{
		pool = pPool;
		timeLeft = duration;
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0f)
		{
			pool.ReturnToPool(this);
		}
	}
}
