/*
 * Respawns the player by building a timed respawnChain: an optional wait for the death animation,
 * then despawning large fireballs, resetting the metronome and fading the music, a wait for the
 * next beat, trap and player resets, an optional countdown wait, and finally restarting music and
 * metronome before switching to StateGameRunning. Update advances the music fade. With
 * resetCheckpoint the reset also clears level time, checkpoints, lives and flags; with resetPlayer
 * the player is moved to the current checkpoint and the spawn sequence replays. EndOfReset also
 * clears deaths and pool flags when the current checkpoint is the level start.
 */
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.ChainReactions;

public class StateGameReset : StateGUIBase
{
	private GameRoot gameRoot;
	private LevelRoot levelRoot;

	private GameDesign gameDesign;

	private string levelName;
	private bool resetCheckpoint;

	private ChainReaction volumeChain = new ChainReaction();

	private ViewGameRunning viewGameRunning;

	private bool resetPlayer;

	private bool playCountDown;

	public StateGameReset(string levelName, bool resetCheckpoint = false, bool resetPlayer = true, bool playCountDown = false)
	{
		this.levelName = levelName;
		this.resetCheckpoint = resetCheckpoint;
		this.resetPlayer = resetPlayer;
		this.playCountDown = playCountDown;
	}

	public override System.Collections.IEnumerable PreloadRoutine ()
	{
		yield return base.PreloadRoutine ();
		yield return LoadOrGetModule<ModuleGame>("ModuleGame", (x) => {});
		yield return LoadOrGetScene<LevelRoot>(levelName, true, (x) => { levelRoot = x; });
		yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) => { gameRoot = x; });
	}

	public override void Begin()
	{
		base.Begin();
		viewGameRunning = moduleGUI.viewManager.GetView<ViewGameRunning>();

		gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign>();

		// Stop metronome
		session.metronomeWorld.Pause();

		if (playCountDown == true)
		{
			viewGameRunning.TryPlayCat();
			// The countdown receives the count before and after this death, e.g. 3 then 2 when two
			// extra lives remain.
			viewGameRunning.PlayCountDown(session.gameSession.extraLives + 1, session.gameSession.extraLives);
		}

		// Cleared first so steps left from an earlier reset cannot run again.
		gameRoot.respawnChain.Clear();
		if (playCountDown == true)
		{	
			gameRoot.respawnChain.AddDelay(gameRoot.player.deathAnimationDuration);
		}

		gameRoot.respawnChain.AddAction(() =>
		{
			// A copy is iterated so the loop is unaffected if Despawn changes the in-use
			// collection.
			var fireballs = gameRoot.poolFireballLarge.poolHome.inUse.ToArray();

			foreach (var item in fireballs)
			{
				if (item is FireballLarge) (item as FireballLarge).Despawn();
			}

			// Fire the beat
			session.metronomeWorld.Reset();

			// Find the time until the next beat
			float timeUntilNextBeat = session.metronomeWorld.GetTimeUntilNextBeat();

			float volumeFadeDuration = 0.15f;

			// Fade out music
			FadeOutMusic(volumeFadeDuration);

			// Appended while the chain is running, so it delays the steps added after it; the wait
			// covers at least the fade, e.g. a beat 0.4s away waits 0.4s, and one 0.05s away waits
			// 0.15s.
			gameRoot.respawnChain.AddDelay(Mathf.Max(timeUntilNextBeat, volumeFadeDuration));

			gameRoot.respawnChain.AddAction(()=>{
				ResetTraps();

				if (this.resetPlayer)
				{
					// The player goes back to the current checkpoint, and the follow camera's
					// lower bound is moved to match.
					gameRoot.player.transform.position = gameRoot.player.currentCheckpoint.transform.position;
					gameRoot.followCamera.minX = gameRoot.player.cameraTarget.transform.position.x;
				}

				ResetCamera();

			});

			gameRoot.respawnChain.AddAction(() =>
			{

				ResetPlayer();

			});

			if (playCountDown)
			{
				float countdownDuration = viewGameRunning.sequenceCountDown.sequence.length;
				// A countdown sequence of zero length adds no delay.
				if (countdownDuration > 0f)
				{
					gameRoot.respawnChain.AddDelay(countdownDuration);
				}
			}

			gameRoot.respawnChain.AddAction(()=>{
				// Resume metronome
				session.metronomeWorld.StartOrResume();

				// Set volume to max before starting the music
				session.musicPlayer.volume = 1f;
				session.musicPlayer.Play();

				EndOfReset();
			});

		});
	}

	private void EndOfReset()
	{
		// Deaths and pool flags are only cleared, and the flag text filled back to its maximum,
		// when the player respawns at the level's start point.
		if (gameRoot.player.IsCurrentCheckpoint(levelRoot.playerStartPoint) == true)
		{
			session.gameSession.ResetDeaths();
			session.gameSession.usedPoolFlags = 0;

			int maxPoolFlags = gameDesign.GetMaxFlags();
			viewGameRunning.FormatFlagsText(maxPoolFlags, maxPoolFlags);
			viewGameRunning.ShowGoldFrame();

		}
		ChangeState(new StateGameRunning(levelName, false));
	}

	public override void Update()
	{
		base.Update();
		// The music fade only advances here, so the volume reaches zero over the 0.15s fade only
		// while this state is updating.
		gameRoot.AlignMatches();
		volumeChain.Update();
	}

	private void FadeOutMusic(float duration)
	{
		volumeChain.Clear();
		volumeChain.Add(
			new ChainReactionLerpEvent<float>(
				session.musicPlayer.volume,
				0f,
				duration,
				Mathf.Lerp,
				(v) => session.musicPlayer.volume = v
			)
		);
	}

	private void ResetTraps()
	{
		// Reset the effects of currently bouncing bouncers
		TickReceiverBase[] tickReceivers = GameObject.FindObjectsOfType<TickReceiverBase>();
		for (int i = 0; i < tickReceivers.Length; i++)
		{
			tickReceivers[i].Reset();
		}

		// Reset the attack pattern / position of the
		// temporal traps & spike balls
		for (int i = 0; i < levelRoot.staticTraps.Length; i++)
		{
			levelRoot.staticTraps[i].Reset();
		}

		for (int i = 0; i < levelRoot.largeFireballTriggers.Length; i++)
		{
			levelRoot.largeFireballTriggers[i].ResetTrigger();
		}

		// Return all the fireballs to their pools
		gameRoot.poolFireball.ReturnAllToPool();

		if (resetCheckpoint == true)
		{
			// Reset the level time
			session.gameSession.checkpointTime = 0f;
			// Run time restarts from the checkpoint time, which has just been set to zero.
			session.gameSession.timeAtRunStart = session.gameSession.checkpointTime;
			session.gameSession.stopwatch.Reset();

			// Reset the checkpoints and avatar
			foreach (var checkpoint in levelRoot.checkpoints)
			{
				checkpoint.ResetCheckpoint();
			}

			levelRoot.HideCheckpoints(gameRoot.player, session.mode == ApplicationSession.Mode.OneLifeChallange);
			gameRoot.player.ResetCheckpoint();

			// Reset the life amount & text
			session.gameSession.extraLives = gameDesign.GetMaxLives();
			viewGameRunning.livesText.text = Mathf.Max(0, session.gameSession.extraLives).ToString("d2");

			// Counting starts at -1, so the total is one less than the unlocked checkpoints, e.g.
			// 4 unlocked gives 3.
			int maxFlags = -1;
			for (int i = 0; i < levelRoot.checkpoints.Length; i++)
			{
				if (levelRoot.checkpoints[i].Locked == false)
				{
					maxFlags++;
				}
			}

			viewGameRunning.PlayIncreaseFlags(0, maxFlags);
		}

		// Reset the animated traps
		foreach (var animatorReset in levelRoot.animatorResets)
		{
			animatorReset.ResetState();
		}
		
		// Recomputed on each reset; it is true only when all six slots hold an invisible item.
		session.gameSession.eligibleForInvisAchievement = 
			session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.HAND).invisible
			&& session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.HAT).invisible
			&& session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.LEG).invisible
			&& session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.SHOE).invisible
			&& session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.SPECIAL).invisible
			&& session.swagInventory.GetCurrentInSlotSlot(SwagItem.Category.TORSO).invisible;
	}

	private void ResetPlayer()
	{
		if (this.resetPlayer)
		{
			// Reset the player components
			gameRoot.player.ResetPlayer(resetCheckpoint);

			if (gameRoot.player.sequenceSpawn.isPlaying == true)
			{
				gameRoot.player.sequenceSpawn.Stop();
			}
			gameRoot.player.sequenceSpawn.Play();

			// Ensure the camera is at the correct spawn position throughout the respawn
			gameRoot.followCamera.minX = gameRoot.player.cameraTarget.position.x;
		}

		// Reset the avatar animations
		levelRoot.animatorDirector.Setup(gameRoot.player.transform);
	}

	private void ResetCamera()
	{
		// A camera target is added for the player on every reset.
		gameRoot.followCamera.AddTarget(gameRoot.player.cameraTarget);
	}
}
