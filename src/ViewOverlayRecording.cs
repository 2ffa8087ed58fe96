/// <summary>
/// Adds no elements of its own; only what View provides.
/// </summary>
public class ViewOverlayRecording : View
{
}
