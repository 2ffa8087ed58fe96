using UnityEngine;

/// <summary>
/// A large fireball flying along x to the large fireball despawn point; goes back to its pool there,
/// or when it hits the player (exploding).
/// </summary>
public class FireballLarge : MonoBehaviour
{
	[SerializeField]
	private float speed = 14f;
	private PoolFireballLarge pool;
	private GameRoot root;
	private bool paused;

	public void Activate(PoolFireballLarge pPool)
	{
		pool = pPool;
		root = FindObjectOfType<GameRoot>();
		paused = false;
		gameObject.SetActive(true);
	}

	public void Deativate()
	{
		gameObject.SetActive(false);
	}

	public void Pause()
	{
		paused = true;
	}

	public void StartOrResume()
	{
		paused = false;
	}

	public void Despawn()
	{
		pool.ReturnToPool(this);
	}

	void Update()
	{
		if(paused)
		{
			return;
		}
		Vector3 p = transform.position;
		float despawnX = root.largeFireballDespawnOrigo.position.x;
		p.x = Mathf.MoveTowards(p.x, despawnX, speed * Time.deltaTime);
		transform.position = p;
		if(p.x == despawnX)
		{
			Despawn();
		}
	}

	void OnTriggerEnter2D(Collider2D pOther)
	{
		if(pOther.GetComponent<Player>() != null)
		{
			root.poolFireballExplosion.Fetch().transform.position = transform.position;
			Despawn();
		}
	}
}
