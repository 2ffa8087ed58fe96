/*
 * Base state that loads the global module and, on first Begin, sets up the shared music player and
 * a world metronome.
 */
using RenvaTra.Applications;
using System.Collections;
using UnityEngine;

public class StateBase : ApplicationState, IStemRequest
{
	public	ModuleGlobal moduleGlobal;

	public StateBase()
	{
	}

	public override IEnumerable PreloadRoutine()
	{
		yield return LoadOrGetModule<ModuleGlobal>("ModuleGlobal",(x) => 
		{
			moduleGlobal = x;
		});
	}

	public override void Begin()
	{
		base.Begin();

		SetupMusic();
	}

	protected void SetupMusic()
	{
		// The music player is kept on the session, so this setup runs once and later states skip
		// it.
		if(session.musicPlayer != null)
			return;
		
		session.musicPlayer = GameObject.FindGameObjectWithTag("MainMusic").GetComponent<MusicPlayer>();
		session.musicPlayer.Setup(session.sheTime);
		
		session.metronomeWorld = new Metronome(108f, session.musicPlayer.mainMusic, moduleGlobal.signalMetronomeTick);
		session.metronomeWorld.StartOrResume();
	}
}
