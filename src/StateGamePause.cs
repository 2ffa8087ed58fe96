/*
 * Pauses a running level and shows the pause menu with resume, restart, level select and store
 * options. PreloadRoutine gets the game and level scenes first, because Pause and Unpause reach
 * into both to halt or restart the player, the spike balls and the in-use fireballs of both pools.
 * The sheTime.paused flag guards both methods, so a repeated call does nothing. Resume and Restart
 * bring the running view back and unpause only after the pause view has transitioned out; the
 * store option leaves the game paused.
 */
using UnityEngine;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;

public class StateGamePause : StateGUIBase
{
	private ViewGamePause viewGamePause;

	private GameRoot gameRoot;
	private LevelRoot levelRoot;
	private string levelName;

	private bool skipTransitions;
	private bool setCursor;

	public StateGamePause(string levelName, bool skipTransitions = false, bool setCursor = false)
	{
		this.levelName = levelName;
		this.skipTransitions = skipTransitions;
		this.setCursor = setCursor;
	}

	public override System.Collections.IEnumerable PreloadRoutine ()
	{
		yield return base.PreloadRoutine ();
		yield return LoadOrGetScene<GameRoot>("SceneGame", true, (x) => { gameRoot = x; });
		yield return LoadOrGetScene<LevelRoot>(levelName, true, (x) => { levelRoot = x; });
	}

	public override void Begin()
	{
		base.Begin();
		Pause();
		gameRoot.worldGUICamera.enabled = false;

		viewGamePause = moduleGUI.viewManager.GetView<ViewGamePause>();
		viewGamePause.buttonLevelSelect.onReleaseInside = GotoLevelSelect;
		viewGamePause.buttonRestart.onReleaseInside = Restart;
		viewGamePause.buttonResume.onReleaseInside = Resume;
		viewGamePause.buttonSwagStore.onReleaseInside = GotoSwagStore;

		viewGamePause.SetupPauseMenu(session.gameSession.currentLevel);

		if (skipTransitions == true)
		{
			foreach (var view in moduleGUI.viewManager.views)
			{
				if (view.state != View.State.HIDING)
				{
					view.Hide();
				}
			}
			viewGamePause.Show();
		}
		else
		{
			moduleGUI.viewManager.SetShowingViews(viewGamePause, moduleGUI.viewManager.GetView<ViewPointer>());
		}

		if (setCursor)
		{
			ControllerEmulatedFingerSession.SetPosition(viewGamePause.cursorStartLocation.position - viewGamePause.transform.position + new Vector3(Screen.width * 0.5f, Screen.height * 0.5f));
		}
	}

	public override void Update()
	{
		base.Update();
	}

	private void Resume(FingerSession finger)
	{
		moduleGUI.viewManager.GetView<ViewGameRunning>().TransitionIn(null);
		viewGamePause.TransitionOut(() =>
		{
			Unpause();
			ChangeState(new StateGameRunning(session.gameSession.currentLevel.sceneName, false));
		});
	}

	private void Restart(FingerSession finger)
	{
		moduleGUI.viewManager.GetView<ViewGameRunning>().TransitionIn(null);
		viewGamePause.TransitionOut(() =>
		{
			Unpause();
			// Normal mode resets the current level with its checkpoint cleared and no countdown;
			// other modes tear the game down and start again from the first level in the design's
			// list.
			if (session.mode == ApplicationSession.Mode.Normal)
			{
				ChangeState(new StateGameReset(session.gameSession.currentLevel.sceneName, true, true, false));
			}
			else
			{
				ChangeState(new StateGameTeardown(new StateGameStartup(moduleGlobal.database.GetFirstAttribute<GameDesign>().levels[0].level.sceneName, false), false));
			}
		});
	}

	private void GotoLevelSelect(FingerSession finger)
	{
		// Leaving for level select skips the view transition, stopping recording and unpausing
		// before the teardown.
		session.everyplay.StopRecording();
		Unpause();
		ChangeState(new StateGameTeardown(new StateLevelSelect(), false));
	}

	private void GotoSwagStore(FingerSession pSession)
	{
		// The game stays paused in the store, and the return state's Pause call returns early if
		// sheTime.paused is still set.
		ChangeState(new StateSwagStore(new StateGamePause(levelName, false, false), null, null, StateSwagStore.Icon.NEXT, null));
	}

	private void Pause()
	{
		if (session.sheTime.paused == true)
		{
			return;
		}

		gameRoot.player.Pause();
		foreach (var trap in levelRoot.spikeBalls)
		{
			trap.Pause();
		}
		foreach (var fireball in gameRoot.poolFireball.poolHome.inUse)
		{
			// Pool items are type-checked so only actual Fireball instances are paused; anything
			// else in the in-use collection is skipped.
			if (fireball is Fireball)
			{
				(fireball as Fireball).Pause();
			}
		}
		foreach (var fireball in gameRoot.poolFireballLarge.poolHome.inUse)
		{
			if (fireball is FireballLarge)
			{
				(fireball as FireballLarge).Pause();
			}
		}
		// Set only after every object is paused, since both Pause and Unpause use it to decide
		// whether to act.
		session.sheTime.paused = true;

		Debug.Log("StateGamePause::Begin::musicPlayer.Pause()");
		session.musicPlayer.Pause();
	}

	private void Unpause()
	{
		if (session.sheTime.paused == false)
		{
			return;
		}

		gameRoot.player.Resume();
		foreach (var trap in levelRoot.spikeBalls)
		{
			trap.Resume();
		}
		foreach (var fireball in gameRoot.poolFireball.poolHome.inUse)
		{
			if (fireball is Fireball)
			{
				(fireball as Fireball).StartOrResume();
			}
		}
		foreach (var fireball in gameRoot.poolFireballLarge.poolHome.inUse)
		{
			if (fireball is FireballLarge)
			{
				(fireball as FireballLarge).StartOrResume();
			}
		}
		session.sheTime.paused = false;

		Debug.Log("StateGamePause::End::musicPlayer.Play()");
		session.musicPlayer.Play();
	}
}
