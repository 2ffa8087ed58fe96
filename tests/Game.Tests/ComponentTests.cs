/*
 * Boots the game through GameTest, starts a level with Play, and then checks individual scene
 * components while the level runs: the follow camera and its fog, touch running and footsteps,
 * followers of a moving platform, metronome-driven colour and mesh changes, the intro beat
 * sequence and localised text. Each test sends input through Run, moves time on with
 * GameHost.Wait, WaitUntil or WaitFor, and then asserts on fields of components found in the scene
 * by type or by object name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// Records RenderSettings.fog at the moment the camera it sits on pre-renders, so a test can
	/// see the fog state that holds during that camera's render as well as the global value read
	/// afterwards.
	/// </summary>
	class FogProbe : MonoBehaviour
	{
		public bool seen;
		void OnPreRender() => seen = RenderSettings.fog;
	}

	/// <summary>
	/// Looked up again on every access, so after a reboot it returns the GameRoot of the scene that
	/// is loaded now.
	/// </summary>
	static GameRoot root => Object.FindObjectOfType<GameRoot>();
	/// <summary>
	/// First throws when no object of type T has that name, so a missing object fails the test at
	/// the lookup.
	/// </summary>
	static T Find<T>(string pName) where T : Component => Object.FindObjectsOfType<T>().First(p => p.name == pName);
	/// <summary>
	/// Compares by distance with a threshold of 0.01 units by default, so small float drift does
	/// not fail the check.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b, float pWithin = .01f) => Vector3.Distance(a, b) < pWithin;

	void Play(int pLevel)
	{
		// Writes a best time of 30 s for every level below pLevel so that pLevel's button can be
		// tapped; for pLevel 3 this covers levels 1 and 2, and for pLevel 1 the loop writes
		// nothing.
		for (int i = 1; i < pLevel; i++)
			PlayerPrefs.SetFloat("Level_Level" + i + "_bestTime", 30f);
		// Boots again after writing the prefs so that startup reads the new progress.
		GameHost.Boot();
		GoHome();
		Run("tap ButtonLevelSelect");
		WaitFor<StateLevelSelect>();
		Run("tap ButtonLevel" + pLevel);
		WaitFor<StateGameRunning>();
	}

	[Fact]
	public void CameraRigFollowsTheRunningPlayer()
	{
		// Fog is switched off first, so a true value in the probe can only come from fog being
		// switched on around the follow camera's render.
		RenderSettings.fog = false;
		Play(1);
		FollowCamera follow = root.followCamera;
		Camera cam = follow.GetComponent<Camera>();
		FogProbe probe = follow.gameObject.AddComponent<FogProbe>();
		GameHost.Wait(.5f);
		Assert.True(probe.seen);
		// Fog is on while this camera renders (checked above), yet the global value is still off
		// between renders.
		Assert.False(RenderSettings.fog);
		Assert.InRange(cam.orthographicSize, 13.9f, 14.1f);
		// At the level start the camera sits at its minimum x with the left side collider active;
		// once it has followed the player more than 3 units past minX, the collider must be
		// inactive (checked further down).
		Assert.True(follow.leftSideCollider.activeSelf);
		float minX = follow.minX;
		Assert.InRange(follow.transform.position.x, minX - .1f, minX + .1f);
		// Holds right for 0.8 s and then waits 0.3 s after release, so the camera has time to
		// settle within half a unit of the player's cameraTarget.
		Run("down RightArrow");
		GameHost.Wait(.8f);
		Run("up RightArrow");
		GameHost.Wait(.3f);
		Assert.InRange(follow.transform.position.x - root.player.cameraTarget.position.x, -.5f, .5f);
		Assert.True(follow.transform.position.x > minX + 3);
		Assert.False(follow.leftSideCollider.activeSelf);
		// The borrowed audio listener must sit at the camera's position, within 0.01 units.
		Assert.True(Near(Object.FindObjectOfType<BorrowedAudioListener>().transform.position, follow.transform.position));
		ViewGameRunning view = GetView<ViewGameRunning>();
		// The spawn point seen through the view's own camera must land on the same viewport
		// coordinates as the level's spawn point seen through the follow camera, so the two line
		// up on screen.
		Vector3 seen = view.GetComponent<Camera>().WorldToViewportPoint(view.largeFireballSpawnPoint.position);
		Assert.True(Near(cam.WorldToViewportPoint(root.largeFireballSpawnPoint.position), seen));
	}

	[Fact]
	public void TouchRunStopsOnReleaseLandingPlaysFootstepAnyFocusChangePauses()
	{
		Play(1);
		Transform player = root.player.transform;
		AudioSource steps = root.player.footStepPlayer.GetComponent<AudioSource>();
		// Holding the left-screen button runs the player, and footsteps must start within 0.5 s.
		Run("hold ButtonLeftScreen");
		WaitUntil(() => steps.isPlaying, .5f);
		Run("release ButtonLeftScreen");
		float x = player.position.x;
		GameHost.Wait(.3f);
		// The player must already be past x 1 and must move less than 0.2 units in the 0.3 s after
		// release, so the run stops on release.
		Assert.True(x > 1 && player.position.x < x + .2f);
		Assert.False(steps.isPlaying);
		Run("key Space");
		// After the Space jump, footsteps must play again within 3 s, which shows that landing
		// plays a footstep.
		WaitUntil(() => steps.isPlaying, 3f);
		// A focus change, here focus gained, is enough to enter the pause state.
		Run("focus on");
		WaitFor<StateGamePause>();
	}

	[Fact]
	public void LevelPartsFollowTheMovingPlatform()
	{
		Play(3);
		Transform platform = Object.FindObjectOfType<PlatformMoving>().transform;
		Transform follower = Find<Transform>("PlatformFollower");
		float y = platform.position.y;
		// Waits until the platform has moved more than half a unit vertically, so the parts are
		// compared against a moved platform and not against its start position.
		WaitUntil(() => Mathf.Abs(platform.position.y - y) > .5f, 5f);
		Assert.True(Near(Find<Transform>("PlatformCopy").localPosition, platform.localPosition));
		Transform echo = Find<Transform>("PlatformEcho");
		// The echo's offset from its parent must equal the platform's offset from its root.
		Assert.True(Near(echo.position - echo.parent.position, platform.position - platform.root.position));
		// The follower catches up vertically to within 0.05 units in 2 s, while its x stays
		// exactly 0.
		WaitUntil(() => Mathf.Abs(follower.position.y - platform.position.y) < .05f, 2f);
		Assert.Equal(0f, follower.position.x);
	}

	[Fact]
	public void MetronomeTicksToggleColorAndCycleMeshes()
	{
		Play(2);
		Animator toggler = Find<EnvironmentColorToggler>("EnvironmentColorToggler").GetComponent<Animator>();
		Transform cycler = Find<EnvironmentMeshCycler>("EnvironmentMeshCycler").transform;
		// Returns the index of the one active child among the first three; Single throws when none
		// or several are active, so every call also checks that exactly one mesh is shown.
		int Shown() => Enumerable.Range(0, 3).Single(i => cycler.GetChild(i).gameObject.activeSelf);
		var states = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 3; i++)
		{
			// Each pass waits for the next mesh, with the index wrapping from 2 back to 0, so the
			// loop sees three advances.
			int next = (Shown() + 1) % 3;
			// The non-short-circuit | records the toggler state on every frame; with || a state
			// seen for the first time would end the wait before the mesh has advanced.
			WaitUntil(() => states.Add(toggler.currentState) | Shown() == next, 2f);
		}
		Assert.Contains("On", states);
		Assert.Contains("Off", states);
		WaitUntil(() => Shown() == 1, 5f);
		// Reset shows mesh 0 at once, and the cycle must then reach mesh 1 again within 0.8 s.
		cycler.GetComponent<EnvironmentMeshCycler>().Reset();
		Assert.Equal(0, Shown());
		WaitUntil(() => Shown() == 1, .8f);
	}

	[Fact]
	public void IntroBeatSequenceStartsAtFirstTargetAndEndsAtLast()
	{
		// No level is started here; the test follows the boot sequence into the intro.
		WaitUntil(() => state is StateIntroSequence);
		BeatSequence beat = GetView<ViewIntroSequence>().introBeatSequence;
		// The mover starts at the negated local position of the first element's target, which
		// places that target at the mover's origin.
		Assert.True(Near(beat.moveTransform.localPosition, -beat.elements[0].target.localPosition));
		WaitShown<ViewIntroSequence>();
		float start = Time.time;
		GoHome();
		// Reaching home takes more than 1.2 s, and the mover then rests at the negated position of
		// the second target.
		Assert.True(Time.time - start > 1.2f);
		Assert.True(Near(beat.moveTransform.localPosition, -beat.elements[1].target.localPosition));
	}

	[Fact]
	public void GuiRootGivesTextsTheStringDatabase()
	{
		Play(1);
		Run("tap ButtonLives");
		WaitFor<StateAskBuyLives>();
		// The text comes from the string database, filled with 0 of 5 extra lives.
		Assert.Equal("Extra lives 0/5", GetView<ViewAskBuyLives>().textLifeUpgrade.GetComponent<tk2dTextMesh>().text);
	}
}
