/*
 * Starts one level of play: PreloadRoutine loads the game module, looks up the LevelObject for
 * levelName and loads that level's scene and "SceneGame", and Begin then needs all of those
 * references. Begin builds a fresh GameSession, links level zones, moving platforms and viewport
 * matches to the game root and running view, and points the player's callbacks back into this
 * state. Death goes to Lose, leaving the goal goes to GotoGameComplete, and each checkpoint
 * recounts the flags shown. The first Update after Begin hands control to StateGameReset, and
 * later deaths or completion choose the next state by session mode, lives left and whether a next
 * level exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenvaTra.Signals;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;
using UnityEngine.SceneManagement;

public class StateGameStartup : StateGUIBase
{
	/// <summary>
	/// Set by the PreloadRoutine callbacks, together with levelObject, gameRoot and levelRoot;
	/// gameDesign and viewGameRunning are filled in Begin.
	/// </summary>
	ModuleGame moduleGame;
	LevelObject levelObject;
	GameRoot gameRoot;
	LevelRoot levelRoot;
	GameDesign gameDesign;
	string levelName;
	ViewGameRunning viewGameRunning;
	/// <summary>
	/// When true, Begin resets the next game music even outside story mode instead of randomizing
	/// it.
	/// </summary>
	bool forceStartMusicOnRandom ;
	/// <summary>
	/// Set at the end of Begin so that the next Update runs its hand-off to StateGameReset exactly
	/// once.
	/// </summary>
	bool waitingOnTransitions ;

	public StateGameStartup (string levelName, bool forceStartMusicOnRandom = false)
	{
		this.levelName = levelName;
		this.forceStartMusicOnRandom = forceStartMusicOnRandom;
	}

	public override IEnumerable PreloadRoutine ()
	{
		yield return base.PreloadRoutine ();
		yield return LoadOrGetModule<ModuleGame> ("ModuleGame", m => moduleGame = m);
		// levelName is the database key for the level; the scene loaded next comes from the record
		// found here.
		levelObject = moduleGlobal.database.GetAttribute<LevelObject> (levelName);
		yield return LoadOrGetScene<LevelRoot> (levelObject.sceneName, true, x => levelRoot = x);
		yield return LoadOrGetScene<GameRoot> ("SceneGame", true, x => gameRoot = x);
	}

	/// <summary>
	/// The first call for a slot creates the match with both cameras and the moved transform. Later
	/// calls only swap the source transform and keep the cameras from the first call. The ref
	/// parameter is what stores a new instance back into the caller's field.
	/// </summary>
	public void SetupMatch (ref MatchViewportPosition target, Camera cameraSelf, Camera cameraMatch, Transform moveTransform, Transform sourceTransform)
	{
		if (target == null) {
			target = new MatchViewportPosition (cameraSelf, cameraMatch, moveTransform, sourceTransform);
		} else {
			target.ChangeSource (sourceTransform);
		}
	}

	public override void Begin ()
	{
		base.Begin ();
		// Unloads the previous level's scene only when switching levels; restarting the same level
		// keeps its scene.
		if (session.currentLevelName != levelName) {
			SceneManager.UnloadScene (session.currentLevelName);
		}
		session.currentLevelName = levelName;
		if (session.mode == ApplicationSession.Mode.StoryMode || forceStartMusicOnRandom) {
			session.musicPlayer.ResetNextGameMusic ();
		} else {
			session.musicPlayer.RandomizeNextGameMusic ();
		}
		gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign> ();
		viewGameRunning = moduleGUI.viewManager.GetView<ViewGameRunning> ();
		viewGameRunning.livesMaxText.text  = gameDesign.GetMaxLives ().ToString ();
		// The invisibility achievement needs invisible items in all six listed slots; the
		// tombstone slot is not checked. GotoGameComplete reads this flag.
		session.gameSession = new GameSession () {
			currentLevel = levelObject,
			checkpointTime = 0f,
			stopwatch = new SheStopWatch (session.sheTime),
            eligibleForInvisAchievement = 
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.HAND).invisible && 
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.HAT).invisible &&
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.LEG).invisible &&
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.SHOE).invisible &&
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.SPECIAL).invisible &&
                session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.TORSO).invisible,
		};
		gameRoot.poolTombstone.UpdateContents (session.swagInventory.GetCurrentInSlotSlot (SwagItem.Category.TOMBSTONE), gameRoot.transform);
		// Level 1 starts a new run of challenge time, which GotoGameComplete adds to after each
		// level outside story mode.
		if (session.gameSession.currentLevel.levelNumber == 1) {
			session.totalChallengeTime = 0f;
		}

		foreach (var current in levelRoot.largeFireballTriggers) {
			current.fireFromTransform = gameRoot.largeFireballSpawnPoint;
		}

		for (int i = 0; i < levelRoot.holdJumpZones.Length; i++) {
			levelRoot.holdJumpZones [i].onEnter = viewGameRunning.ShowHoldJump;
			levelRoot.holdJumpZones [i].onExit = viewGameRunning.HideHoldJump;
		}

		for (int i = 0; i < levelRoot.placeFlagZones.Length; i++) {
			levelRoot.placeFlagZones [i].onEnter = viewGameRunning.ShowPlaceFlag;
			levelRoot.placeFlagZones [i].onExit = viewGameRunning.HidePlaceFlag;
		}

		for (int i = 0; i < levelRoot.allowCameraBackMovementZones.Length; i++) {
			levelRoot.allowCameraBackMovementZones [i].followCamera = gameRoot.followCamera;
		}

		// Each GameSession starts with the full count of extra lives from the game design.
		session.gameSession.extraLives = gameDesign.GetMaxLives ();

		moduleGame.gameRoot.ActivateCameras ();
		gameRoot.player.Setup (levelRoot.playerStartPoint, levelObject, session.input);
		gameRoot.player.ResetPlayer (false);
		gameRoot.followCamera.minX = gameRoot.player.cameraTarget.position.x;

		gameRoot.player.onDeath = Lose;
		gameRoot.player.onGoalEnter = () => {
			viewGameRunning.PlayDissableFlagButton();
			gameRoot.followCamera.RemoveTarget(gameRoot.player.cameraTarget);
			if (session.gameSession.stopwatch != null)
			{
				session.gameSession.stopwatch.Stop();				
			}
			else
			{
				Debug.Log("No stopwatch is set!");
			}
		};
		gameRoot.player.onGoalExit = GotoGameComplete;
		// Both counters start at -1, so one unlocked checkpoint is not counted, matching
		// totalCheckpoints in Begin. A checkpoint counts as passed when its x is within 1 unit
		// ahead of the player or behind. Example: with three unlocked checkpoints and the player
		// past the first two, this shows 1 of 2.
		gameRoot.player.onCheckpoint = (bonusLives) => {
			TimestampCheckpoint();
			int numCheckpoints = -1;
			int numCheckpointsPassed = -1;
			for (int i = 0; i < levelRoot.checkpoints.Length; i++)
			{
				if (!levelRoot.checkpoints[i].Locked)
				{
					numCheckpoints++;
					if (levelRoot.checkpoints[i].transform.position.x - 1f < gameRoot.player.transform.position.x)
					{
						numCheckpointsPassed ++;
					}
				}
			}
			viewGameRunning.PlayIncreaseFlags(numCheckpointsPassed, numCheckpoints);
			// Only a bonus shows the lives animation and moves the life effect's source to the
			// player's current checkpoint. Here the view camera is cameraSelf, the reverse of the
			// fireball matches below.
			if (bonusLives > 0)
			{
				viewGameRunning.PlayIncreaseLives(session.gameSession, gameDesign.GetMaxLives(), bonusLives);
				SetupMatch(ref gameRoot.matchLifeEffectWithCurrentCheckpoint, viewGameRunning.GetComponent<Camera>(), gameRoot.followCamera.GetComponent<Camera>(), viewGameRunning.matchToCurrentCheckpoint, gameRoot.player.currentCheckpoint.transform);
			}
		};

		Camera cameraGame = gameRoot.followCamera.GetComponent<Camera>();
		Camera cameraView = viewGameRunning.GetComponent<Camera>();
		// These three matches use the game camera as cameraSelf and the view camera as
		// cameraMatch, tying game-world points to the running view's points.
		SetupMatch(ref gameRoot.matchFireballLargeSpawn, cameraGame, cameraView, gameRoot.largeFireballSpawnPoint, viewGameRunning.largeFireballSpawnPoint);
		SetupMatch(ref gameRoot.matchFireballLargeDespawn, cameraGame, cameraView, gameRoot.largeFireballDespawnOrigo, viewGameRunning.largeFireballDespawnOrigo);
		SetupMatch(ref gameRoot.matchLowerLeftScreenCorner, cameraGame, cameraView, gameRoot.lowerLeftScreenCornerOrigo, viewGameRunning.lowerLeftScreenCornerOrigo);
		gameRoot.followCamera.AddTarget(moduleGame.gameRoot.player.cameraTarget);

		// Every TickReceiverBase in the loaded scenes listens under the "gameSession" tag, which
		// StateGameTeardown clears by that tag. Moving platforms also receive the session clock.
		TickReceiverBase[] tickReceivers = GameObject.FindObjectsOfType<TickReceiverBase>();
		for (int i = 0; i < tickReceivers.Length; i++) {
			moduleGlobal.signalMetronomeTick.AddListener(tickReceivers[i].OnTick, "gameSession");
			if (tickReceivers[i] is PlatformMoving)
			{
				(tickReceivers[i] as PlatformMoving).Setup(session.sheTime);
			}
			if (tickReceivers[i] is PlatformMovingTriggered )
			{
				(tickReceivers[i] as PlatformMovingTriggered).Setup(session.sheTime);
			}
		}

		// Two-digit lives display clamped at zero: -1 shows "00" and 3 shows "03".
		viewGameRunning.livesText.text = Mathf.Max (0, session.gameSession.extraLives).ToString ("d2");

		moduleGUI.viewManager.SetShowingViews (new View[]{ });

		// The player is reset again and the follow camera's minX taken again from the player's
		// camera target after all the wiring above.
		gameRoot.player.ResetPlayer (false);
		gameRoot.followCamera.minX = gameRoot.player.cameraTarget.position.x;

		gameRoot.player.ActivatePhysics ();

		waitingOnTransitions = true;

		// The second argument is true only in the one-life challenge.
		levelRoot.HideCheckpoints (gameRoot.player, session.mode == ApplicationSession.Mode.OneLifeChallange);

		int maxFlags = gameDesign.GetMaxFlags ();
		// Shows the flags still available out of the maximum, along with the current gold balance.
		viewGameRunning.FormatFlagsText (maxFlags - session.gameSession.usedPoolFlags, maxFlags);
		viewGameRunning.PlayIncreaseGold(0, (int)Unibiller.GetCurrencyBalance("Gold"));

		gameRoot.player.flagPlacer.onEnableFlagPlacing = () => {
			viewGameRunning.PlayEnableFlagButton();
		};
		gameRoot.player.flagPlacer.onDissableFlagPlacing = () => {
			viewGameRunning.PlayDissableFlagButton();
		};

		viewGameRunning.minimap.ResetTombstone();

		// Same -1 start as the checkpoint callback, so the counter starts at 0 of the same total.
		int totalCheckpoints = -1;
		for (int i = 0; i < levelRoot.checkpoints.Length; i++)
		{
			if (!levelRoot.checkpoints[i].Locked)
			{
				totalCheckpoints++;
			}
		}
		viewGameRunning.PlayIncreaseFlags(0, totalCheckpoints);
		// The lives button is hidden in the one-life challenge.
		viewGameRunning.buttonLives.gameObject.SetActive(session.mode != ApplicationSession.Mode.OneLifeChallange);
	}

	public override void Update ()
	{
		base.Update ();
		// Runs on the first Update after Begin; clearing the flag first keeps the state change
		// from repeating.
		if (waitingOnTransitions) {
			waitingOnTransitions = false;
			viewGameRunning.PlayHelp ();
			ChangeState(new StateGameReset(levelObject.sceneName, false, false, false));
		}
	}

	void TimestampCheckpoint ()
	{
		session.gameSession.checkpointTime = session.gameSession.time;
	}

	/// <summary>
	/// The goal-exit callback is replaced with a no-op first, so a second goal exit cannot run this
	/// again. Story mode goes to the result state. Other modes add the level time to the challenge
	/// total and report progress: one-life after every level, time attack only on the last level.
	/// They then tear down to the home screen after the last level, or to the next level's startup.
	/// </summary>
	void GotoGameComplete ()
	{
		gameRoot.player.onGoalExit = () => {};
		session.everyplay.PauseRecording();
        if (session.gameSession.eligibleForInvisAchievement)
        {
            AchievementManager.Instance.AwardAchievement(AchievementManager.AchievementTypes.Invisible);
        }
		if (session.mode == ApplicationSession.Mode.StoryMode) {
			ChangeState (new StateGameResult(false, true));
		} else {
			session.totalChallengeTime += session.gameSession.time;
			Debug.Log ("level: " + session.gameSession.currentLevel.levelNumber + " in: " + session.gameSession.time + " total: " + session.totalChallengeTime);
			if (session.mode == ApplicationSession.Mode.OneLifeChallange )
			{				
				session.ReportOneLifeChallangeProgress(session.gameSession.currentLevel.levelNumber);
			}

			if (session.mode == ApplicationSession.Mode.TimeAttack )
			{
                if(session.gameSession.currentLevel.nextLevel == null)
                {
				    session.ReportTimeAttackProgress();
                }
			}

			if (session.gameSession.currentLevel.nextLevel == null) {
				ChangeState (new StateGameTeardown (new StateHome (session, gameDesign.levels), true));
			} else {
				ChangeState (new StateGameTeardown (new StateGameStartup (session.gameSession.currentLevel.nextLevel.sceneName), true));
			}
		}
	}

	private void ShowEveryplaySharingModal() {
		Dictionary<string, object> customData = new Dictionary<string, object>();
		customData.Add("Level", session.gameSession.currentLevel.levelNumber);
		customData.Add("Time", session.gameSession.time);
		customData.Add("Deaths", session.gameSession.deaths);
		session.everyplay.ShowSharingModal();
	}

	/// <summary>
	/// Records the death, may show a death award, places a tombstone if the pool has one, removes a
	/// life and updates the display. One-life challenge always restarts at the first design level:
	/// a reset if already there, otherwise teardown and startup. With extra lives below zero, a
	/// player still at the start point in story mode or on level 1 gets a full reset. Anyone else
	/// is offered the save-me choice, going back to a reset of this level or continuing to a full
	/// reset or a restart at the first level. Otherwise a normal reset follows.
	/// </summary>
	void Lose ()
	{
		session.RecordDeath ();
		int awardAmount = gameDesign.AwardForDeath (session.TotalDeaths);
		if (awardAmount > 0) {
			viewGameRunning.PlayCat(awardAmount);
		}
		session.musicPlayer.RandomizeNextGameMusic ();

		Tombstone t = gameRoot.poolTombstone.Fetch ();
		if (t != null) {
			t.Place (gameRoot.player.transform.position, gameRoot.player.lastGroundedPos, gameRoot.player.lastGroundedTransform, gameRoot.poolTombstone);
		}

		session.gameSession.LoseLife ();

		viewGameRunning.HideGoldFrame();
		viewGameRunning.livesText.text = Mathf.Max (0, session.gameSession.extraLives).ToString ("d2");
		viewGameRunning.minimap.UpdateTombstone(gameRoot.player.transform.position.x);

		if (session.mode == ApplicationSession.Mode.OneLifeChallange) {
			if (session.currentLevelName == gameDesign.levels[0].level.sceneName)
			{
				ChangeState (new StateGameReset(levelName, true, true));
			}
			else
			{
				ChangeState (new StateGameTeardown (new StateGameStartup (gameDesign.levels[0].level.sceneName), false));
			}
		} else if (session.gameSession.extraLives < 0) {
			if (gameRoot.player.IsCurrentCheckpoint (levelRoot.playerStartPoint) && 
				(session.mode == ApplicationSession.Mode.StoryMode || session.gameSession.currentLevel.levelNumber == 1) ) {
				ChangeState (new StateGameReset(levelName, true, true));
			}
			else
			{
				StateGameReset goBackToState = new StateGameReset(levelName, false, true);
				ApplicationState continueState;
				if (session.mode == ApplicationSession.Mode.StoryMode || session.gameSession.currentLevel.levelNumber == 1) {
					continueState = new StateGameReset(levelName, true, true);
				} else {
					continueState = new StateGameTeardown (new StateGameStartup (gameDesign.levels[0].level.sceneName), false);
				}
				session.everyplay.PauseRecording();
				ChangeState (new StateGameAskSaveMe (goBackToState, continueState, levelName, true, true));
			}
		} else {
			ChangeState (new StateGameReset(levelName, false, true, true));
		}
	}
}
