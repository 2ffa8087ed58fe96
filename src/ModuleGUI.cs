using UnityEngine;

using RenvaTra.Applications;

public class ModuleGUI : ApplicationModule
{
    [HideInInspector]
    public ViewManager viewManager;

    /// <summary>
    /// Takes the first ViewManager among the scene roots, or null.
    /// </summary>
    public override void Setup()
    {
        viewManager = sceneRoots.Find(p => p is ViewManager) as ViewManager;
    }
}
