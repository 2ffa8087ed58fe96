/*
 * Waits after the splash until the global, GUI and splash modules are preloaded and more than
 * MIN_TIME seconds have passed, then starts the intro sequence.
 */
using RenvaTra.Applications;
using UnityEngine;
using System.Collections;

public class StateSplashPost : ApplicationState
{
    private const float MIN_TIME = 0.5f;

    private float startTime;

    private bool doneLoading;

    public StateSplashPost()
    {
        // The clock starts at construction, so preload time counts toward the half-second minimum.
        startTime = Time.time;
    }

    public override IEnumerable PreloadRoutine()
    {
        yield return base.PreloadRoutine();

        // The setters discard the modules; these calls only make sure the modules are loaded.
        yield return LoadOrGetModule<ModuleGlobal>("ModuleGlobal", (x) => { });
        yield return LoadOrGetModule<ModuleGUI>("ModuleGUI", (x) => { });
        yield return LoadOrGetModule<ModuleSplash>("ModuleSplash", (x) => { });
    }

    public override void Begin()
    {
        base.Begin();
        doneLoading = true;
    }

    public override void Update()
    {
        base.Update();

        if (doneLoading && Time.time - startTime > MIN_TIME)
        {
            ChangeState(new StateIntroSequence());
        }
    }
}
