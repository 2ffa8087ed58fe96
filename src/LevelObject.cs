using System;
using UnityEngine;

/// <summary>
/// A level asset: its scene, its place in the level order and the player's records on it; times read mm:ss.hh.
/// </summary>
public class LevelObject : ScriptableObject
{
	public string		sceneName;
	public int			levelNumber;
	public LevelObject	requiredLevel;
	public LevelObject	nextLevel;
	public string		dialogueKey;
	public float		bestTime = 1e9f;
	public int			fewestDeaths = -1;
	public float		currentTime;
	public DateTime		lastCompletedDate;
	public float		goldDiminishingReturns = 1;

	public string GetTimeAsString(float pTime)
	{
		TimeSpan time = TimeSpan.FromSeconds(pTime);
		return string.Format("{0:00}:{1:00}.{2:00}", (int)time.TotalMinutes, time.Seconds, time.Milliseconds / 10);
	}

	public string GetCurrentTimeAsString(float pOffset = 0)
	{
		return GetTimeAsString(currentTime + pOffset);
	}
}
