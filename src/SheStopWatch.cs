/// <summary>
/// Measures game time between Start and Stop, adding up over several runs until Reset.
/// </summary>
public class SheStopWatch
{
	private SheTimeProvider timeProvider;
	private float startTime;
	private float stoppedElapsed;

	public bool IsRunning { get; private set; }

	public float Elapsed
	{
		get { return IsRunning ? stoppedElapsed + timeProvider.Now() - startTime : stoppedElapsed; }
	}

	public SheStopWatch(SheTimeProvider pTimeProvider)
	{
		timeProvider = pTimeProvider;
	}

	public void Start()
	{
		startTime = timeProvider.Now();
		IsRunning = true;
	}

	public void Stop()
	{
		stoppedElapsed = Elapsed;
		IsRunning = false;
	}

	public void Reset()
	{
		stoppedElapsed = 0f;
		startTime = timeProvider.Now();
	}
}
