/*
 * Runs the home menu. The constructor can run the session's initial load. Begin starts menu music
 * and adds a stem request that End removes, shows the home views and wires the level select, swag
 * store and link buttons. Opening an external link pauses music, and the next Update resumes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenvaTra.Applications;
using RenvaTra.MultiTouch;

public class StateHome : StateGUIBase
{
	const bool I_TUNES = false;
	ViewWallpaper viewWallpaper;
	ViewHome viewHome;
    ViewPermanentForeground viewPermanentForeground;
	ModuleSplash moduleSplash;
	ModuleGame moduleGame;
	/// <summary>
	/// Counts Update calls left before music resumes; 0 means nothing is pending.
	/// </summary>
	int resumeMusicInUpdates;
	int menuMusic = 1;
	bool setCursor;

	public StateHome (ApplicationSession session, List<GameDesign.LevelOrderObject> levels, bool load = false, bool setCursor = false)
	{
		if (load) {
			session.InitialLoad (levels);
		}
		this.setCursor = setCursor;
	}

	public override IEnumerable PreloadRoutine ()
	{
		yield return base.PreloadRoutine ();
		yield return LoadOrGetScene<GameRoot>("SceneGame", true, x => { });
		yield return LoadOrGetModule<ModuleGame>("ModuleGame", x => moduleGame = x);
	}

	public override void Begin ()
	{
		base.Begin ();
		session.musicPlayer.SetNextMusicMenu ();
		session.musicPlayer.PlayIfNew ();
		session.musicPlayer.AddStemRequest (this, menuMusic);
		moduleGame.gameRoot.DeactivateCameras ();
		viewWallpaper = moduleGUI.viewManager.GetView<ViewWallpaper> ();
		viewHome = moduleGUI.viewManager.GetView<ViewHome> ();
		viewPermanentForeground = moduleGUI.viewManager.GetView<ViewPermanentForeground>();
		moduleGUI.viewManager.SetShowingViews (new View[] {viewHome, viewWallpaper, viewPermanentForeground, moduleGUI.viewManager.GetView<ViewPointer>()});
		// The new-video marker shows while the last seen index is below the fetched one;
		// GotoWatchMax stores the fetched index to clear it.
		viewHome.groupNewVideo.SetActive (session.lastSeenMaxIndex < session.settingsFetcher.watchMaxDieIndex);
        viewHome.buttonLevelSelect.onReleaseInside = GotoLevelSelect;
        // The swag store returns to a new home state with load left false, so the null level list
        // is never read.
        viewHome.buttonSwagStore.onReleaseInside = (x) => {ChangeState(new StateSwagStore(new StateHome(session, null), null, null, StateSwagStore.Icon.NEXT, null));};
        ManageURLButtons();
		// Counts of 10000 or more show ">9999"; 42 shows "x42".
		if (session.TotalDeaths >= 10000) {
			viewHome.textDeathCounter.text = ">9999";
		} else {
			viewHome.textDeathCounter.text = string.Format("x{0}", session.TotalDeaths.ToString()); 
		}
		if (setCursor)
        {
			// Converts the start location from view-relative to screen coordinates by adding half
			// the screen size.
			ControllerEmulatedFingerSession.SetPosition (viewHome.cursorStartLocation.position - viewHome.transform.position + new Vector3 (0.5f * Screen.width, 0.5f * Screen.height, 0f));
		}
	}

    private void ManageURLButtons()
    {
        
		// The buy-music button is hidden in both cases; the watch button appears only after
		// settings are fetched.
		if (session.settingsFetcher.hasFetched)
        {
		    // if has URLs stored
			viewHome.buttonBuyMusic.gameObject.SetActive (false);
			viewHome.buttonWatchMax.gameObject.SetActive (true);
			viewHome.buttonBuyMusic.onReleaseInside = (finger) => {};
			viewHome.buttonWatchMax.onReleaseInside = GotoWatchMax;
			viewHome.watchMaxImages.SetImage(session.settingsFetcher.watchMaxDieIndex);

		} else {
			// if no URLs stored
			viewHome.buttonBuyMusic.gameObject.SetActive (false);
			viewHome.buttonWatchMax.gameObject.SetActive (false);
		}
    }

    public override void End ()
	{
		base.End ();
		session.musicPlayer.RemoveStemRequest (this, menuMusic);
	}

	void GotoMusicStore (FingerSession finger)
	{
		resumeMusicInUpdates = 1;
		session.musicPlayer.Pause ();
		Application.OpenURL (session.settingsFetcher.musicStoreURL);
	}

	void GotoWatchMax (FingerSession finger)
	{
		session.lastSeenMaxIndex = session.settingsFetcher.watchMaxDieIndex;
		session.SaveLastSeenIndex();
		resumeMusicInUpdates = 1;
		session.musicPlayer.Pause ();
		Application.OpenURL (session.settingsFetcher.watchMaxDieURL);
	}

	void GotoLevelSelect (FingerSession finger)
	{
		ChangeState (new StateLevelSelect ());
	}

	public override void Update ()
	{
		base.Update ();
		// With a value of 1 set by a link button, the first Update that follows drops it to 0 and
		// resumes music.
		if (resumeMusicInUpdates > 0) {
			resumeMusicInUpdates--;
			if (resumeMusicInUpdates == 0) {
				session.musicPlayer.Play();
			}
		}
	}
}
