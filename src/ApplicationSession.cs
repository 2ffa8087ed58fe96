/*
 * Loads and saves the player's level and mode records under PlayerPrefs keys, and holds the
 * services and run values the game states share. Per-level keys are "Level_" + scene name + "_" +
 * field name. Records that change during play are written and flushed at once; the rest are
 * written in SaveAll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress and the services the states share; progress is kept in PlayerPrefs.
/// </summary>
public class ApplicationSession
{
	/// <summary>
	/// StoryMode is a second name for Normal, so TimeAttack and OneLifeChallange keep their own
	/// values.
	/// </summary>
	public enum Mode { Normal, StoryMode = Normal, TimeAttack, OneLifeChallange }

	public Mode					mode;
	public GameSession			gameSession;
	public MusicPlayer			musicPlayer;
	public SheTimeProvider		sheTime;
	public Metronome			metronomeWorld;
	public SwagInventory		swagInventory;
	public EveryplayWrapper		everyplay		= new EveryplayWrapper();
	public SettingsFetcher		settingsFetcher	= new SettingsFetcher();
	public SheTwitter			sheTwitter		= new SheTwitter();
	public PlayerInput			input			= new PlayerInput();
	public string				currentLevelName;
	public float				totalChallengeTime;
	public float				fastestTimeAttack;
	public int					furthestOneLifeChallenge;
	public int					lastSeenMaxIndex;
	public bool					savedTweetBird;

	public int TotalDeaths { get; private set; }

	public void InitialLoad(List<GameDesign.LevelOrderObject> pLevels)
	{
		foreach(GameDesign.LevelOrderObject entry in pLevels)
		{
			LevelObject level = entry.level;
			string key = "Level_" + level.sceneName + "_";
			// The defaults mean no record yet: a best time of 1e9 seconds and fewest deaths of -1.
			// A missing date reads as tick 0.
			level.bestTime = PlayerPrefs.GetFloat(key + "bestTime", 1e9f);
			level.fewestDeaths = PlayerPrefs.GetInt(key + "fewestDeaths", -1);
			level.lastCompletedDate = new DateTime(long.Parse(PlayerPrefs.GetString(key + "lastCompletedDate", "0")));
			level.goldDiminishingReturns = PlayerPrefs.GetFloat(key + "goldDiminishingReturns", 1);
		}
		TotalDeaths = PlayerPrefs.GetInt("TotalDeaths");
		fastestTimeAttack = PlayerPrefs.GetFloat("FastestTimeAttack", 1e9f);
		furthestOneLifeChallenge = PlayerPrefs.GetInt("FurthestOneLifeChallenge", -1);
		lastSeenMaxIndex = PlayerPrefs.GetInt("LastSeenMaxIndex");
		savedTweetBird = PlayerPrefs.GetInt("SavedTweetBird") == 1;
		swagInventory.Load();
	}

	public void SaveAll(List<GameDesign.LevelOrderObject> pLevels)
	{
		foreach(GameDesign.LevelOrderObject entry in pLevels)
		{
			LevelObject level = entry.level;
			string key = "Level_" + level.sceneName + "_";
			// The level values are only set here; the PlayerPrefs.Save in SaveLastSeenIndex below
			// flushes them with the rest.
			PlayerPrefs.SetFloat(key + "bestTime", level.bestTime);
			PlayerPrefs.SetInt(key + "fewestDeaths", level.fewestDeaths);
			PlayerPrefs.SetString(key + "lastCompletedDate", level.lastCompletedDate.Ticks.ToString());
			PlayerPrefs.SetFloat(key + "goldDiminishingReturns", level.goldDiminishingReturns);
		}
		swagInventory.Save();
		SaveLastSeenIndex();
		SaveTweetData();
	}

	public void SaveLastSeenIndex()
	{
		PlayerPrefs.SetInt("LastSeenMaxIndex", lastSeenMaxIndex);
		PlayerPrefs.Save();
	}

	public void SaveTweetData()
	{
		PlayerPrefs.SetInt("SavedTweetBird", savedTweetBird ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void RecordDeath()
	{
		// Increments before storing, so a total of 4 becomes 5 both in memory and in PlayerPrefs.
		PlayerPrefs.SetInt("TotalDeaths", ++TotalDeaths);
		PlayerPrefs.Save();
	}

	public void ReportOneLifeChallangeProgress(int pLevelNumber)
	{
		// Keeps the highest level number reached, where -1 means none yet.
		furthestOneLifeChallenge = Mathf.Max(furthestOneLifeChallenge, pLevelNumber);
		PlayerPrefs.SetInt("FurthestOneLifeChallenge", furthestOneLifeChallenge);
		PlayerPrefs.Save();
		// The achievement is awarded only when the current level has no next level.
		if(gameSession.currentLevel.nextLevel == null)
			AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.OneLifeChallenge);
	}

	public void ReportTimeAttackProgress()
	{
		// Keeps the lower of the stored best and this run's total time. An unset best of 1e9 is
		// replaced by any real run, such as 300 seconds.
		fastestTimeAttack = Mathf.Min(fastestTimeAttack, totalChallengeTime);
		PlayerPrefs.SetFloat("FastestTimeAttack", fastestTimeAttack);
		PlayerPrefs.Save();
		if(fastestTimeAttack < AchievementManager.TIME_TIME_ATTACK)
			AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.TimeAttack);
	}
}
