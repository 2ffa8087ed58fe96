// Stand-in for the level scenes Level1..Level3: short runs to the right on ground whose top is y = 0, the whole
// level under its LevelRoot. Objects stand at their bottom centre; the player runs 8 units a second.
using UnityEngine;
using RenvaTra.Signals;
using static SceneBuilders;

public static class SceneLevels
{
	static Transform root;

	public static void Build(LevelObject pLevel)
	{
		LevelRoot level = Add<LevelRoot>(pLevel.sceneName, null);
		root = level.transform;
		level.gameObject.AddComponent<AnimatorDirector>();
		level.playerStartPoint = Flag(0f, 0);
		level.holdJumpZones = level.placeFlagZones = new TriggerZone[0];
		if (pLevel.levelNumber == 1)
		{
			Ground(-10f, 50f);
			Part<StaticTrap>(14f, 0f, 1f, 0.6f);
			Flag(22f, 0);
			level.goal = Goal(36f);
		}
		else if (pLevel.levelNumber == 2)
		{
			Ground(-10f, 20f);
			level.holdJumpZones = new[] { Part<TriggerZone>(14f, 0f, 8f, 6f) };
			Ground(25f, 80f);
			Flag(30f, 0).bonusLives = 1;
			level.placeFlagZones = new[] { Part<TriggerZone>(35f, 0f, 6f, 6f) };
			StaticTrap trap = Part<StaticTrap>(40f, 0f, 1f, 0.6f);
			Set(trap, "animator", trap.gameObject.AddComponent<Animator>());
			Set(trap.gameObject.AddComponent<AnimatorReset>(), "startState", "Idle");
			Part<LargeFireballTrigger>(44f, 0f, 1f, 6f);
			Flag(50f, 1);
			Part<AllowCameraBackMovementZone>(30f, 0f, 8f, 6f);
			EnvironmentColorToggler toggler = Add<EnvironmentColorToggler>("EnvironmentColorToggler", root);
			toggler.transform.localPosition = new Vector3(20f, 5f);
			toggler.beatPatterns = new[] { Pattern(true, false), Pattern(true, true, false, false) };
			Set(toggler, "animator", toggler.gameObject.AddComponent<Animator>());
			Set(toggler, "startState", "Off");
			EnvironmentMeshCycler cycler = Add<EnvironmentMeshCycler>("EnvironmentMeshCycler", root);
			cycler.transform.localPosition = new Vector3(40f, 6f);
			GameObject[] meshes = new GameObject[3];
			for (int i = 0; i < meshes.Length; i++)
			{
				meshes[i] = Go("Mesh" + i, cycler.transform, typeof(MeshRenderer));
				meshes[i].SetActive(i == 0);
			}
			Set(cycler, "renderers", meshes);
			Set(cycler, "beatPattern", Pattern(true, false));
			level.goal = Goal(66f);
		}
		else
		{
			Ground(-10f, 16f);
			Part<TrapSpikeball>(9f, 2.5f, 1f, 1f);
			PlatformMoving platform = Ground(16f, 22f).AddComponent<PlatformMoving>();
			Set(platform, "offset", new Vector3(0f, -2f));
			Set(platform, "beatPattern", Pattern(true, false, false, false));
			Set(Add<CopyTransform>("PlatformCopy", root), "source", platform.transform);
			Set(Set(Add<SmoothFollowVerticalMovement>("PlatformFollower", root), "target", platform.transform), "smoothTime", .1f);
			platform.gameObject.AddComponent<RelativePositionSource>().root = root;
			Transform echo = Point("Backdrop", root, 0f, 20f);
			Set(Set(Add<RelativePositionReceiver>("PlatformEcho", echo), "root", echo), "source", platform.GetComponent<RelativePositionSource>());
			Ground(22f, 40f);
			Flag(26f, 0);
			GameObject sinking = Ground(40f, 45f);
			// The touch trigger reaches 1.5 above the top, so the player's ground ray starts inside it and skips it.
			BoxCollider2D touch = sinking.AddComponent<BoxCollider2D>();
			touch.size = new Vector2(5f, 2.5f);
			touch.offset = new Vector2(0f, 1.25f);
			touch.isTrigger = true;
			Set(sinking.AddComponent<PlatformMovingTriggered>(), "offset", new Vector3(0f, -1.5f));
			Ground(45f, 80f);
			Flag(50f, 1);
			Part<StaticTrap>(56f, 0f, 1f, 0.6f);
			level.goal = Goal(64f);
		}
	}

	/// <summary>An object at (pX, pY) with a box collider pW wide and pH high standing on that point.</summary>
	public static GameObject Box(string pName, Transform pParent, float pX, float pY, float pW, float pH, bool pTrigger)
	{
		BoxCollider2D box = Add<BoxCollider2D>(pName, pParent);
		box.transform.localPosition = new Vector3(pX, pY);
		box.size = new Vector2(pW, pH);
		box.offset = new Vector2(0f, pH / 2f);
		box.isTrigger = pTrigger;
		return box.gameObject;
	}

	/// <summary>Solid ground from pX0 to pX1 with its top at y = 0; the platforms' bodies too.</summary>
	static GameObject Ground(float pX0, float pX1)
	{
		GameObject ground = Box("Ground", root, (pX0 + pX1) / 2f, -1f, pX1 - pX0, 1f, false);
		ground.layer = LayerMask.NameToLayer("Ground");
		return ground;
	}

	static T Part<T>(float pX, float pY, float pW, float pH) where T : Component
	{
		return Box(typeof(T).Name, root, pX, pY, pW, pH, true).AddComponent<T>();
	}

	static Checkpoint Flag(float pX, int pTier)
	{
		Checkpoint checkpoint = Part<Checkpoint>(pX, 0f, 1f, 3f);
		checkpoint.requiredFlagTier = pTier;
		return checkpoint;
	}

	static Transform Goal(float pX)
	{
		GameObject goal = Box("Goal", root, pX, 0f, 4f, 6f, true);
		goal.tag = "Goal";
		return goal.transform;
	}

	static BeatPatternDatabase Pattern(params bool[] pBeats)
	{
		BeatPatternDatabase pattern = ScriptableObject.CreateInstance<BeatPatternDatabase>();
		pattern.pattern = pBeats;
		return pattern;
	}
}
