/*
 * Gathers the level's checkpoints, traps, triggers, zones and animation helpers from its children
 * on Awake. It shows or hides checkpoints for the mode, and Dispose destroys the whole level.
 */
using UnityEngine;

/// <summary>
/// A level scene's root: finds the level's parts among its children.
/// </summary>
public class LevelRoot : MonoBehaviour
{
	public Checkpoint playerStartPoint;
	public Checkpoint[] checkpoints;
	public Transform goal;
	public TrapSpikeball[] spikeBalls;
	public StaticTrap[] staticTraps;
	public LargeFireballTrigger[] largeFireballTriggers;
	public TriggerZone[] holdJumpZones;
	public TriggerZone[] placeFlagZones;
	public AllowCameraBackMovementZone[] allowCameraBackMovementZones;
	public AnimatorReset[] animatorResets;
	public AnimatorDirector animatorDirector;

	void Awake()
	{
		// Passing true also finds inactive children, so checkpoints hidden by HideCheckpoints are
		// still found.
		checkpoints = GetComponentsInChildren<Checkpoint>(true);
		spikeBalls = GetComponentsInChildren<TrapSpikeball>(true);
		staticTraps = GetComponentsInChildren<StaticTrap>(true);
		largeFireballTriggers = GetComponentsInChildren<LargeFireballTrigger>(true);
		allowCameraBackMovementZones = GetComponentsInChildren<AllowCameraBackMovementZone>(true);
		animatorResets = GetComponentsInChildren<AnimatorReset>(true);
		animatorDirector = GetComponentInChildren<AnimatorDirector>(true);
	}

	public void HideCheckpoints(Player pPlayer, bool pOneLifeChallenge)
	{
		foreach(Checkpoint checkpoint in checkpoints)
		{
			// The start point always shows. Any other checkpoint shows only outside the one-life
			// challenge and while unlocked, so a one-life run shows the start point alone.
			checkpoint.gameObject.SetActive(checkpoint == playerStartPoint || !(pOneLifeChallenge || checkpoint.Locked));
		}
	}

	public void Dispose()
	{
		Destroy(gameObject);
	}
}
