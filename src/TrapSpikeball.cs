using UnityEngine;

/// <summary>
/// A spike ball that circles its placed position on its own clock, which stands still while paused;
/// as a static trap of its level it starts its circle over when the level resets.
/// </summary>
public class TrapSpikeball : StaticTrap
{
	[SerializeField]
	private float radius = 2f;
	[SerializeField]
	private float period = 2f;
	private Vector3 center;
	private float time;
	private bool paused;

	void Awake()
	{
		center = transform.localPosition;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	public override void Reset()
	{
		base.Reset();
		time = 0f;
	}

	void Update()
	{
		if(paused)
		{
			return;
		}
		time += Time.deltaTime;
		float angle = 2f * Mathf.PI * time / period;
		transform.localPosition = center + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
	}
}
