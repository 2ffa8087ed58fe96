/*
 * Runs the in-level play state. PreloadRoutine loads the game module, the game scene and the named
 * level scene. Begin wires the play view's buttons and the two screen halves to the player and
 * starts the level stopwatch. Update refreshes the timer, minimap and level animation, and turns
 * input into a pause or a flag placement. Every exit clears the view's button callbacks, pauses
 * the recording and calls ChangeState; store states get a fresh StateGameRunning to return to. End
 * stops the stopwatch and deactivates the player.
 */
using RenvaTra.MultiTouch;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateGameRunning : StateGUIBase
{
	/// <summary>
	/// When true, Begin swaps the halves: the left screen feeds the action fingers and the right
	/// screen the movement fingers.
	/// </summary>
	bool inverseInput;

	ViewOverlayRecording viewOverlayRecording;
	ViewInfoMessage viewInfoMessage;
	ViewGameRunning viewGameRunning;

	ModuleGame moduleGame;
	GameRoot gameRoot;
	LevelRoot levelRoot;

	string levelName;
	float startTime;

	/// <summary>
	/// refreshCheckpoints is true only when this state is built as the return target of the flag
	/// store, so Begin re-evaluates checkpoints after a purchase.
	/// </summary>
	public StateGameRunning(string levelName, bool refreshCheckpoints = false)
	{
		this.levelName = levelName;
		this.refreshCheckpoints = refreshCheckpoints;
	}

	/// <summary>
	/// Steps run in order, and each callback stores its result in a field that Begin reads, so
	/// Begin needs all three loads to have finished.
	/// </summary>
	public override IEnumerable PreloadRoutine()
	{
		yield return base.PreloadRoutine();

		yield return LoadOrGetModule<ModuleGame>("ModuleGame", x => moduleGame = x);
		yield return LoadOrGetScene<GameRoot>("SceneGame", true, x => gameRoot = x); //because the ads are started in sceneGame
		yield return LoadOrGetScene<LevelRoot>(levelName, true, x => levelRoot = x);
	}

	public override void Begin()
	{
		base.Begin();

		// Fetched before the place-flag group and PlaceFlag call GetMaxFlags on it.
		gameDesign = moduleGlobal.database.GetFirstAttribute<GameDesign>();

		moduleGame.gameRoot.ActivateCameras();

		// Every exit from this state pauses the recording, so it is resumed here on re-entry.
		if (session.everyplay.isPaused)
		{
			session.everyplay.ResumeRecording();
		}

		//load gui
		List<View> views = new List<View>();

		viewInfoMessage = moduleGUI.viewManager.GetView<ViewInfoMessage>();
		viewGameRunning = moduleGUI.viewManager.GetView<ViewGameRunning>();
		viewOverlayRecording = moduleGUI.viewManager.GetView<ViewOverlayRecording>();
		views.Add(viewGameRunning);

		// The best-time label depends on the mode: normal shows the level's best time, time attack
		// the fastest total, and one-life challenge nothing; a stored value equal to 1e09f also
		// leaves the label blank.
		switch (session.mode)
		{
			case ApplicationSession.Mode.Normal:
				if (session.gameSession.currentLevel.bestTime == 1e09f)
				{
					viewGameRunning.bestTimeText.text = string.Empty;
				}
				else
				{
					viewGameRunning.bestTimeText.text = session.gameSession.currentLevel.GetTimeAsString(session.gameSession.currentLevel.bestTime);
				}
				break;
			case ApplicationSession.Mode.TimeAttack:
				if (session.fastestTimeAttack == 1e09f)
				{
					viewGameRunning.bestTimeText.text = string.Empty;
				}
				else
				{
					viewGameRunning.bestTimeText.text = session.gameSession.currentLevel.GetTimeAsString(session.fastestTimeAttack);
				}
				break;
			case ApplicationSession.Mode.OneLifeChallange:
				viewGameRunning.bestTimeText.text = string.Empty;
				break;
		}

		// The recording overlay is shown only when recording is both supported and active.
		if (session.everyplay.isRecordingSupported && session.everyplay.isActive)
		{
			views.Add(viewOverlayRecording);
		}

		moduleGUI.viewManager.SetShowingViews(views.ToArray());

		// A focus change, gained or lost, only raises gotoPause; Update performs the pause on its
		// next pass.
		viewGameRunning.applicationFocus.onFocus = (focus) => { gotoPause = true; };

		viewGameRunning.buttonEveryplay.onReleaseInside = ToggleEveryplay;
		viewGameRunning.buttonPause.onReleaseInside = GotoPause;

		viewGameRunning.buttonGold.onReleaseInside = GotoStoreGold;
		viewGameRunning.buttonFlags.onReleaseInside = GotoStoreFlags;
		viewGameRunning.buttonLives.onReleaseInside = GotoStoreLives;

		viewGameRunning.buttonPlaceFlag.onReleaseInside = PlaceFlag;

		// check if there are any flags left to be found/bought

		viewGameRunning.groupPlaceFlag.SetActive(UnibillUtility.GetNextFlagsTier() != null || session.gameSession.usedPoolFlags < gameDesign.GetMaxFlags());


		// Chained assignments replace any earlier handler, so a press or slide-in adds the finger
		// to the player's list and a release or slide-out removes it.
		if (inverseInput)
		{
			viewGameRunning.buttonLeftScreen.onPressed = viewGameRunning.buttonLeftScreen.onSlideIn = ActionInputPressed;
			viewGameRunning.buttonRightScreen.onPressed = viewGameRunning.buttonRightScreen.onSlideIn = MovementInputPressed;

			viewGameRunning.buttonLeftScreen.onReleaseInside = viewGameRunning.buttonLeftScreen.onReleaseOutside = viewGameRunning.buttonLeftScreen.onSlideOut = ActionInputReleased;
			viewGameRunning.buttonRightScreen.onReleaseInside = viewGameRunning.buttonRightScreen.onReleaseOutside = viewGameRunning.buttonRightScreen.onSlideOut = MovementInputReleased;
		}
		else
		{
			viewGameRunning.buttonLeftScreen.onPressed = viewGameRunning.buttonLeftScreen.onSlideIn = MovementInputPressed;
			viewGameRunning.buttonRightScreen.onPressed = viewGameRunning.buttonRightScreen.onSlideIn = ActionInputPressed;

			viewGameRunning.buttonLeftScreen.onReleaseInside = viewGameRunning.buttonLeftScreen.onSlideOut = MovementInputReleased;
			viewGameRunning.buttonRightScreen.onReleaseInside = viewGameRunning.buttonRightScreen.onSlideOut = ActionInputReleased;
		}

		// Added with += after the plain assignments above; if done before them, the assignments
		// would overwrite these help-stop handlers.
		viewGameRunning.buttonLeftScreen.onPressed += (_) => viewGameRunning.StopHelpLeft();
		viewGameRunning.buttonRightScreen.onPressed += (_) => viewGameRunning.StopHelpRight();

		// Started here and stopped in End only if still running, so time between entries, such as
		// in pause or store states, is not counted.
		if (session.gameSession.stopwatch != null)
		{
			session.gameSession.stopwatch.Start();
		}
		else
		{
			Debug.LogWarning("No stopwatch is set!");
		}

		moduleGame.gameRoot.player.Activate(session.sheTime);

		viewGameRunning.minimap.Setup(levelRoot.checkpoints, levelRoot.playerStartPoint.transform.position.x, levelRoot.goal.transform.position.x, gameRoot.player);

		// Re-run after the flag store so flags bought there show up and the player's position is
		// matched to a checkpoint.
		if (refreshCheckpoints)
		{
			RefreshCheckpoints();
		}

		viewGameRunning.timerText.text = string.Empty;

		gameRoot.player.footStepPlayer.soundEnabled = true;
	}

	/// <summary>
	/// Updates each checkpoint, counts unlocked ones and those the player has passed, and
	/// fake-reaches the furthest one behind the player. Example: unlocked checkpoints at x 10, 20
	/// and 30 with the player at 25 give totalCheckpoints 2, checkpointsReached 1, and the
	/// checkpoint at 20 is fake-reached.
	/// </summary>
	private void RefreshCheckpoints()
	{
		// Both counters start at -1, so n unlocked checkpoints give totalCheckpoints n - 1.
		int checkpointsReached = -1;
		int totalCheckpoints = -1;
		Checkpoint fakeCheckpoint = null;

		for (int i = 0; i < levelRoot.checkpoints.Length; i++)
		{
			Checkpoint checkpoint = levelRoot.checkpoints[i];
			checkpoint.UpdateState();

			if (!levelRoot.checkpoints[i].Locked)
			{
				totalCheckpoints++;

				if (levelRoot.checkpoints[i].transform.position.x - 1 < gameRoot.player.transform.position.x)
				{
					checkpointsReached++;
				}

				float checkpointX = checkpoint.transform.position.x;

				// Keeps the furthest unlocked checkpoint lying more than 1 unit behind the player;
				// the reach test above uses a 1-unit margin the other way.
				if (fakeCheckpoint == null || fakeCheckpoint.transform.position.x < checkpointX)
				{
					if (checkpointX + 1f < gameRoot.player.transform.position.x)
					{
						fakeCheckpoint = checkpoint;
					}
				}
			}

		}

		if (fakeCheckpoint != null)
		{
			fakeCheckpoint.FakeReach(gameRoot.player);
		}

		viewGameRunning.PlayIncreaseFlags(checkpointsReached, totalCheckpoints);
	}

	public override void End()
	{
		base.End();

		gameRoot.player.footStepPlayer.soundEnabled = false;

		gameRoot.DeactivateWorldGUICamera();

		// Replaced with a no-op so focus changes after leaving cannot set gotoPause.
		viewGameRunning.applicationFocus.onFocus = (x) => { };

		if (session.gameSession.stopwatch != null && session.gameSession.stopwatch.IsRunning)
		{
			session.gameSession.stopwatch.Stop();
		}

		moduleGame.gameRoot.player.Deactivate();
	}

	public override void Update()
	{
		base.Update();

		gameRoot.AlignMatches();

		// Copied each frame so the level object holds the running session time for display.
		session.gameSession.currentLevel.currentTime = session.gameSession.time;

		float offsetTime = 0;
		// In time attack the accumulated challenge time is passed as an offset to the timer text.
		if (session.mode == ApplicationSession.Mode.TimeAttack)
		{
			offsetTime = session.totalChallengeTime;
		}

		if (session.mode != ApplicationSession.Mode.OneLifeChallange) //in mode one life challenge the time is displayed on the ui
		{
			viewGameRunning.timerText.text = session.gameSession.currentLevel.GetCurrentTimeAsString(offsetTime);
		}

		levelRoot.animatorDirector.Tick();

		if (session.input.Run.WasPressed)
		{
			viewGameRunning.StopHelpLeft();
		}
		if (session.input.Jump.WasPressed)
		{
			viewGameRunning.StopHelpRight();
		}

		// A focus-triggered pause takes priority; the Command input is ignored on that frame.
		if (gotoPause)
		{
			GotoPauseFast(null);
		}
		else if (session.input.Command.WasPressed)
		{
			GotoPause(null);
		}

		if (session.input.PlaceCheckpoint.WasPressed)
		{
			PlaceFlag(null);
		}

		viewGameRunning.minimap.UpdateMinimap(gameRoot.player.transform.position.x);
	}

	bool gotoPause;

	GameDesign gameDesign;

	private void GotoGameComplete()
	{
		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		ChangeState(new StateGameResult(false, true));
	}

	private void GotoPause(FingerSession finger)
	{
		gotoPause = false;

		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		ChangeState(new StateGamePause(levelName, false, true));
	}

	private void GotoStoreGold(FingerSession finger)
	{
		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		// The new StateGameRunning is the state the store returns to, and the current play view is
		// passed along with it.
		ChangeState(new StateAskBuyGold(levelName,
			new StateGameRunning(levelName),
			new View[] { viewGameRunning }));
	}

	private void GotoStoreFlags(FingerSession finger)
	{
		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		// Returning from the flag store uses refreshCheckpoints true, unlike the gold and lives
		// stores.
		ChangeState(new StateAskBuyFlags(
			levelName,
			new StateGameRunning(levelName, true),
			false
			));
	}

	private void GotoStoreLives(FingerSession finger)
	{
		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		ChangeState(new StateAskBuyLives(
			levelName,
			new StateGameRunning(levelName, false),
			false
			));
	}

	private void GotoPauseFast(FingerSession finger)
	{
		gotoPause = false;

		ClearButtonCallbacks();

		session.everyplay.PauseRecording();

		ChangeState(new StateGamePause(levelName, true, true));
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so Place is not attempted once the pool is used up, and the
	/// count only rises when Place returns true. Example: max 5, used 4, a successful place makes
	/// used 5 and formats 0 of 5.
	/// </summary>
	private void PlaceFlag(FingerSession pSession)
	{
		int maxFlags = gameDesign.GetMaxFlags();
		if (session.gameSession.usedPoolFlags < maxFlags && gameRoot.player.flagPlacer.Place())
		{
			session.gameSession.usedPoolFlags++;
			viewGameRunning.FormatFlagsText(maxFlags - session.gameSession.usedPoolFlags, maxFlags);
		}
	}

	bool refreshCheckpoints;

	private void MovementInputPressed(FingerSession finger)
	{
		// A press and a slide-in can both fire for one finger, so the check keeps it from being
		// listed twice.
		if (!moduleGame.gameRoot.player.fingersMovement.Contains(finger))
		{
			moduleGame.gameRoot.player.fingersMovement.Add(finger);
		}
	}

	private void MovementInputReleased(FingerSession finger)
	{
		moduleGame.gameRoot.player.fingersMovement.Remove(finger);
	}

	private void ActionInputPressed(FingerSession finger)
	{
		if (!moduleGame.gameRoot.player.fingersAction.Contains(finger))
		{
			moduleGame.gameRoot.player.fingersAction.Add(finger);
		}
	}

	private void ActionInputReleased(FingerSession finger)
	{
		moduleGame.gameRoot.player.fingersAction.Remove(finger);
	}

	private void ToggleEveryplay(FingerSession finger)
	{
		// Shows the message under keyEveryplayDissabledDueToOldDevice; once its transition in
		// completes, the message's button is set to transition it out.
		viewInfoMessage.TransitionIn(viewInfoMessage.keyEveryplayDissabledDueToOldDevice, () => {viewInfoMessage.button.onReleaseInside = (x) => { viewInfoMessage.TransitionOut(null); }; });
	}

	private void GotoEveryplay(FingerSession finger)
	{
		// Goes through GotoPause first, so callbacks are cleared and recording is paused before
		// the sharing modal opens.
		GotoPause(null);

		Dictionary<string, object> variables = new Dictionary<string, object>();
		variables.Add("Level", session.gameSession.currentLevel.levelNumber);
		variables.Add("Time", session.gameSession.time);
		variables.Add("Deaths", session.gameSession.deaths);

		session.everyplay.ShowSharingModal();
	}

	private void ClearButtonCallbacks()
	{
		// No-op handlers keep further taps from starting a second transition while the state
		// changes.
		viewGameRunning.buttonPause.onReleaseInside = (finger) => { };
		viewGameRunning.buttonGold.onReleaseInside = (finger) => { };
		viewGameRunning.buttonFlags.onReleaseInside = (finger) => { };
		viewGameRunning.buttonLives.onReleaseInside = (finger) => { };
		viewGameRunning.buttonPlaceFlag.onReleaseInside = (finger) => { };
	}

	/// <summary>
	/// Logs the distance to the nearest unlocked checkpoint ahead of the player, or to the goal if
	/// none remains. Example: player at 12, checkpoints at 10, 18 and 25 log a distance of 6 to the
	/// next checkpoint.
	/// </summary>
	private void UpdateDistanceToCheckpointOrGoal()
	{
		Transform closest = null;
		float x = gameRoot.player.transform.position.x;
		string type = string.Empty;

		for (int i = 0; i < levelRoot.checkpoints.Length; i++)
		{
			Checkpoint checkpoint = levelRoot.checkpoints[i];
			if (checkpoint == null || checkpoint.Locked)
			{
				continue;
			}

			float checkpointX = checkpoint.transform.position.x;

			// Checkpoints behind the player and the one the player currently holds are skipped.
			if (checkpointX < x || levelRoot.checkpoints[i] == gameRoot.player.currentCheckpoint)
			{
				continue;
			}

			if (closest == null || checkpointX < closest.position.x)
			{
				closest = checkpoint.transform;
				type = "next checkpoint";
			}
		}

		if (closest == null)
		{
			closest = levelRoot.goal.transform;
			type = "goal";
		}

		Debug.Log(string.Format("Distance to {0}: {1}", type, closest.position.x - x));
	}
}
