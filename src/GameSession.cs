/// <summary>
/// One play of a level: its lives, deaths, used flags and run time.
/// </summary>
public class GameSession
{
	public LevelObject currentLevel;
	public float checkpointTime;
	public float timeAtRunStart;
	public SheStopWatch stopwatch;
	public bool eligibleForInvisAchievement;
	public int extraLives;
	public int usedPoolFlags;
	public int deaths;

	public float time
	{
		get { return stopwatch.Elapsed; }
	}

	public void ResetDeaths()
	{
		deaths = 0;
	}

	public void LoseLife()
	{
		extraLives--;
		deaths++;
	}
}
