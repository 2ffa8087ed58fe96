using UnityEngine;

/// <summary>
/// Invokes the tick signal on every beat of the music source's playback time while running.
/// </summary>
public class Metronome
{
	private float beatLength;
	private AudioSource source;
	private SignalMetronomeTick tickSignal;
	private bool running;
	private float lastTime;
	private float nextBeat;

	public Metronome(float pBeatsPerMinute, AudioSource pSource, SignalMetronomeTick pTickSignal)
	{
		beatLength = 60f / pBeatsPerMinute;
		source = pSource;
		tickSignal = pTickSignal;
	}

	public void StartOrResume()
	{
		running = true;
	}

	public void Pause()
	{
		running = false;
	}

	public void Reset()
	{
		lastTime = source.time;
		nextBeat = lastTime + beatLength;
		tickSignal.Invoke();
	}

	public float GetTimeUntilNextBeat()
	{
		return nextBeat - source.time;
	}

	public void Update()
	{
		// Beats passed while paused are skipped silently; when the music loops or restarts, the
		// beats are counted from its new time.
		float time = source.time;
		if(time < lastTime)
		{
			nextBeat = time;
		}
		lastTime = time;

		while(time >= nextBeat)
		{
			nextBeat += beatLength;
			if(running)
			{
				tickSignal.Invoke();
			}
		}
	}
}
