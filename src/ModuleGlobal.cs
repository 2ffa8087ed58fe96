/*
 * Application module whose Setup caches the first SignalMetronomeTick from the module database.
 */
using UnityEngine;

using RenvaTra.Applications;
using RenvaTra.InCommon;

public class ModuleGlobal : ApplicationModule
{
    public const string MODULE_NAME = "ModuleGlobal";

    [HideInInspector]
    public SignalMetronomeTick signalMetronomeTick;

    public override void Setup()
    {
        signalMetronomeTick = database.GetFirstAttribute<SignalMetronomeTick>();
    }
}
