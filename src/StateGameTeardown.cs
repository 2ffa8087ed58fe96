/*
 * Tears down a running game and moves straight to the wrapped state. Begin deactivates cameras,
 * returns all pooled objects, clears and resets the player, and pauses or stops recording. It then
 * clears matches, drops the GameSession, removes the "gameSession" tick listeners and disposes any
 * LevelRoot it finds.
 */
using UnityEngine;
using System.Collections;
using RenvaTra.Applications;

public class StateGameTeardown : StateGUIBase
{
	ApplicationState gotoState;
	GameRoot gameRoot;
	bool pauseInsteadOfStopRecording;

	public StateGameTeardown (ApplicationState gotoState, bool pauseInsteadOfStopRecording = false)
	{
		this.gotoState = gotoState;
		this.pauseInsteadOfStopRecording = pauseInsteadOfStopRecording;
	}

	public override IEnumerable PreloadRoutine ()
	{
		yield return base.PreloadRoutine ();
		yield return LoadOrGetModule<ModuleGlobal> ("ModuleGlobal", x => moduleGlobal = x);
		yield return LoadOrGetScene<GameRoot> ("SceneGame", true, x => gameRoot = x);
	}

	public override void Begin ()
	{
		base.Begin ();
		gameRoot.DeactivateCameras ();
		gameRoot.poolTombstone.ReturnAllToPool ();
		gameRoot.poolFireball.ReturnAllToPool ();
		gameRoot.poolFireballExplosion.ReturnAllToPool ();
		gameRoot.poolFireballLarge.ReturnAllToPool ();
		gameRoot.player.ClearCallbacks ();
		gameRoot.player.ResetPlayer (true);
		gameRoot.followCamera.minX = gameRoot.player.cameraTarget.position.x;
		// Pausing keeps recording across a level change; stopping also turns recording off.
		if (pauseInsteadOfStopRecording) {
			session.everyplay.PauseRecording();
		}
		else {
			session.everyplay.StopRecording();
			session.everyplay.SetActive(false);
		}

		gameRoot.ClearMatches ();
		session.gameSession = null;
		moduleGlobal.signalMetronomeTick.ClearListeners ("gameSession");
		LevelRoot lr = GameObject.FindObjectOfType<LevelRoot> ();
		if (lr != null) {
			lr.Dispose ();
		}
		ChangeState (gotoState);
	}
}
