/*
 * Plays the intro between the splash and the home screen. Begin adds intro music stem 15 and sets
 * up the design's levels. It then chains the splash view's exit into the intro view's entry, and
 * only after that starts the music and plays the beat sequence. The sequence ending, or any input
 * that finishes it early from Update, leads to GotoHome. End removes the stem request that Begin
 * added under this state.
 */
using RenvaTra.Applications;
using System.Collections;
using UnityEngine;

public class StateIntroSequence : StateBase
{
    private int introMusic = 15;

    private ModuleGUI moduleGUI;

    private ModuleSplash moduleSplash;

    private ViewIntroSequence viewIntroSequence;
    private bool goingHome;

    public override IEnumerable PreloadRoutine()
    {
        yield return base.PreloadRoutine();

        yield return LoadOrGetModule<ModuleGlobal>("ModuleGlobal", (x) => { moduleGlobal = x; });
        yield return LoadOrGetModule<ModuleGUI>("ModuleGUI", (x) => { moduleGUI = x; });
        yield return LoadOrGetModule<ModuleSplash>("ModuleSplash", (x) => { moduleSplash = x; });
    }

    public override void Begin()
    {
        base.Begin();

        session.musicPlayer.AddStemRequest(this, introMusic);

        moduleGlobal.database.GetFirstAttribute<GameDesign>().SetupLevels();
        viewIntroSequence = moduleGUI.viewManager.GetView<ViewIntroSequence>();
        var viewSplash = moduleSplash.viewManager.GetView<ViewSplash>();

        viewIntroSequence.introBeatSequence.SampleStart();
        viewSplash.TransitionOut(() =>
            {
                viewIntroSequence.TransitionIn(() =>
                    {
                        SetupMusic();
                        viewIntroSequence.introBeatSequence.Play(GotoHome);
                    });
            });
    }

    public override void End()
    {
        base.End();

        session.musicPlayer.RemoveStemRequest(this, introMusic);
    }

    private void GotoHome()
    {
        // The sequence's end callback and an early Finish can both lead here, so the flag lets
        // only the first call create a StateHome.
        if (goingHome)
        {
            return;
        }
        goingHome = true;
        ChangeState(new StateHome(session, moduleGlobal.database.GetFirstAttribute<GameDesign>().levels, true, true));
    }

    public override void Update()
    {
        base.Update();

        if (session.input.AnyWasPressed || Input.anyKeyDown)
        {
            viewIntroSequence.introBeatSequence.Finish();
        }
    }

}
