/*
 * Loads ModuleSplash, plays the splash view's entry transition, and when it finishes moves to
 * StateSplashPost, which loads the remaining modules.
 */
using RenvaTra.Applications;
using UnityEngine;
using System.Collections;

public class StateSplash : ApplicationState
{
    protected ModuleSplash moduleSplash;

    private ViewSplash viewSplash;

    public override IEnumerable PreloadRoutine()
    {
        yield return base.PreloadRoutine();

        yield return LoadOrGetModule<ModuleSplash>("ModuleSplash", (x) => { moduleSplash = x; });
    }

    public override void Begin()
    {
        base.Begin();
        viewSplash = moduleSplash.viewManager.GetView<ViewSplash>();
        viewSplash.TransitionIn(() =>
        {
            ChangeState(new StateSplashPost());
        });
    }

    public override void Update()
    {
        base.Update();
    }
}
