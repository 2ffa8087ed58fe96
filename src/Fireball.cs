using UnityEngine;

/// <summary>
/// A small fireball flying left; goes back to its pool when it hits the player (exploding) or
/// passes the lower left screen corner.
/// </summary>
public class Fireball : MonoBehaviour
{
	[SerializeField]
	private float speed = 6f;
	private PoolFireball pool;
	private GameRoot root;
	private bool paused;

	public void Activate(PoolFireball pPool)
	{
		pool = pPool;
		root = FindObjectOfType<GameRoot>();
		paused = false;
		gameObject.SetActive(true);
	}

	public void Deactivate()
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
		transform.position += Vector3.left * speed * Time.deltaTime;
		if(transform.position.x < root.lowerLeftScreenCornerOrigo.position.x)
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
