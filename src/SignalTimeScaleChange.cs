using UnityEngine;
using RenvaTra.Signals;

//! Signal for relaying time scale changes
public class SignalTimeScaleChange : SignalObject
{
    //!Remove all listeners, in the case of game transition
    public const string UNTIL_GAMETEARDOWN = "untilGameTeardown";

    //!Current time scale
    [HideInInspector]
    public float timeScale;

    //!Invoke with timeScale parameter
    public void Invoke(float timeScale)
    {
        // Stored before Invoke so listeners can read the new value from the signal.
        this.timeScale = timeScale;
        Invoke();
    }
}
