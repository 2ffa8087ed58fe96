using UnityEngine;

/// <summary>
/// A spike ball that circles its placed position on its own clock, which stands still while paused.
/// </summary>
public class TrapSpikeball : MonoBehaviour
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
