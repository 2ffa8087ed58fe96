// Stand-in for the scene SceneGame: the game root with the player, the follow camera (it holds the audio listener
// holder; the world GUI camera and the screen points ride on it until the matches move them) and the four pools.
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.ProgrammableResource;
using Sequences;
using static SceneBuilders;

public static class SceneGame
{
	public static void Build()
	{
		GameRoot root = Add<GameRoot>("GameRoot", null);
		Transform r = root.transform;
		FollowCamera follow = root.followCamera = Add<FollowCamera>("FollowCamera", r);
		Transform cam = follow.transform;
		follow.tag = FollowCamera.TAG;
		follow.gameObject.AddComponent<AudioListenerHolder>();
		follow.gameObject.AddComponent<FogLayer>().showFog = true;
		Set(follow, "targets", new List<Transform>());
		follow.leftSideCollider = SceneLevels.Box("LeftSideCollider", cam, -25f, -20f, 1f, 40f, false);
		root.worldGUICamera = Add<Camera>("WorldGUICamera", cam);
		root.DeactivateCameras();
		root.largeFireballSpawnPoint = Point("LargeFireballSpawnPoint", cam, 26f, 0f);
		root.largeFireballDespawnOrigo = Point("LargeFireballDespawnOrigo", cam, -27f, 0f);
		root.lowerLeftScreenCornerOrigo = Point("LowerLeftScreenCornerOrigo", cam, -25f, -14f);
		GameObject go = SceneLevels.Box("Player", r, 0f, 0f, 0.8f, 1.6f, false);
		go.tag = "Player";
		go.layer = LayerMask.NameToLayer("Player");
		Player player = root.player = go.AddComponent<Player>();
		player.flagPlacer = go.AddComponent<FlagPlacer>();
		Set(player.flagPlacer, "flag", Add<Checkpoint>("Flag", r));
		Set(player, "startPoint", Add<Checkpoint>("PlayerHome", r));
		player.cameraTarget = Point("CameraTarget", go.transform, 6f, 1f);
		player.deathAnimationDuration = 0.5f;
		player.sequenceSpawn = Add<SequencePlayer>("SequenceSpawn", go.transform);
		player.sequenceSpawn.sequence.length = 0.3f;
		player.footStepPlayer = Add<FootStepAudioPlayer>("FootSteps", go.transform);
		Set(player.footStepPlayer, "audioSource", player.footStepPlayer.gameObject.AddComponent<AudioSource>());
		foreach (string clip in new[] { "leftFootClip", "rightFootClip", "landClip" })
			Set(player.footStepPlayer, clip, AudioClip.Create(clip, 4410, 1, 44100, false));
		root.poolFireball = Pool<PoolFireball, Fireball>(r, 4, 0.6f);
		root.poolFireballLarge = Pool<PoolFireballLarge, FireballLarge>(r, 2, 1.5f);
		root.poolFireballExplosion = Pool<PoolFireballExplosion, FireballExplosion>(r, 4, 1f);
		root.poolTombstone = Pool<PoolTombstone, Tombstone>(r, 3, 1f);
		Tombstone tombstone = root.poolTombstone.prefab;
		tombstone.gameObject.layer = LayerMask.NameToLayer("Debris");
		Set(tombstone, "rig", tombstone.gameObject.AddComponent<SwagRigSimple>());
		Set(tombstone, "hitLayers", (LayerMask)LayerMask.GetMask("Ground"));
	}

	/// <summary>A pool whose prefab is an inactive template with a trigger box, so its instances stay idle until fetched.</summary>
	static P Pool<P, T>(Transform pParent, int pSize, float pSide) where P : PRPool<T> where T : Component
	{
		P pool = Add<P>(typeof(P).Name, pParent);
		GameObject prefab = SceneLevels.Box(typeof(T).Name, pool.transform, 0f, 0f, pSide, pSide, true);
		prefab.SetActive(false);
		pool.prefab = prefab.AddComponent<T>();
		pool.size = pSize;
		return pool;
	}
}
