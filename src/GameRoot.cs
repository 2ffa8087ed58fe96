/*
 * Holds references to the game scene's shared objects for other code to reach. It also steps the
 * respawn chain every frame and switches both cameras together.
 */
using UnityEngine;
using RenvaTra.ChainReactions;

/// <summary>
/// The game scene's shared parts: player, cameras, pools, screen matches and the respawn chain.
/// </summary>
public class GameRoot : MonoBehaviour
{
	public Player player;
	public FollowCamera followCamera;
	public Camera worldGUICamera;
	public ChainReaction respawnChain = new ChainReaction();
	public PoolFireball poolFireball;
	public PoolFireballLarge poolFireballLarge;
	public PoolFireballExplosion poolFireballExplosion;
	public PoolTombstone poolTombstone;
	public Transform largeFireballSpawnPoint;
	public Transform largeFireballDespawnOrigo;
	public Transform lowerLeftScreenCornerOrigo;
	public MatchViewportPosition matchLifeEffectWithCurrentCheckpoint;
	public MatchViewportPosition matchFireballLargeSpawn;
	public MatchViewportPosition matchFireballLargeDespawn;
	public MatchViewportPosition matchLowerLeftScreenCorner;

	void Update()
	{
		respawnChain.Update();
	}

	public void ActivateCameras()
	{
		followCamera.GetComponent<Camera>().enabled = worldGUICamera.enabled = true;
	}

	public void DeactivateCameras()
	{
		followCamera.GetComponent<Camera>().enabled = worldGUICamera.enabled = false;
	}

	/// <summary>
	/// Turns off only the world GUI camera; the follow camera keeps rendering.
	/// </summary>
	public void DeactivateWorldGUICamera()
	{
		worldGUICamera.enabled = false;
	}

	public void AlignMatches()
	{
		// Each match may be null, and ?. skips it. That test sees only a real null, which
		// ClearMatches sets, and does not catch a destroyed Unity object.
		matchLifeEffectWithCurrentCheckpoint?.Align();
		matchFireballLargeSpawn?.Align();
		matchFireballLargeDespawn?.Align();
		matchLowerLeftScreenCorner?.Align();
	}

	public void ClearMatches()
	{
		// Drops all four references in one chained assignment, so AlignMatches aligns nothing
		// until they are set again.
		matchLifeEffectWithCurrentCheckpoint = matchFireballLargeSpawn = matchFireballLargeDespawn = matchLowerLeftScreenCorner = null;
	}
}
