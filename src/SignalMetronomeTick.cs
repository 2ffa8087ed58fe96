using RenvaTra.Signals;

//! Signal for relaying metronome tick events
public class SignalMetronomeTick : SignalObject
{
    /// <summary>
    /// Listener mode that removes itself after one tick.
    /// </summary>
    public const string ONE_SHOT = "OneShot";
}
