using UnityEngine;

/// <summary>
/// Game time: advances with the frame time and stands still while paused.
/// </summary>
public class SheTimeProvider
{
	public bool paused;
	private float now;

	public float Now()
	{
		return now;
	}

	public void Update()
	{
		if(!paused)
		{
			now += Time.deltaTime;
		}
	}
}
