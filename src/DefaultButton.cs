using RenvaTra.MultiTouch;

/// <summary>
/// The plain tappable button of the views.
/// </summary>
public class DefaultButton : InputListener
{
}
