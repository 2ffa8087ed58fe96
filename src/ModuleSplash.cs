/*
 * Application module whose Setup caches the first scene root that is a ViewManager, or null if
 * none is found.
 */
using UnityEngine;

using RenvaTra.Applications;
using RenvaTra.InCommon;

public class ModuleSplash : ApplicationModule
{
    public const string MODULE_NAME = "ModuleSplash";

    //!ViewManager for title page
    [HideInInspector]
    public ViewManager viewManager;


    public override void Setup()
    {
        viewManager = sceneRoots.Find(p => p is ViewManager) as ViewManager;
    }
}
