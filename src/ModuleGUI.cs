/*
 * Setup takes the first scene root that is a ViewManager, or null if there is none.
 */
using UnityEngine;
using RenvaTra.Applications;

public class ModuleGUI : ApplicationModule
{
    [HideInInspector]
    public ViewManager viewManager;

    public override void Setup()
    {
        viewManager = sceneRoots.Find(p => p is ViewManager) as ViewManager;
    }
}
