using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.MultiTouch;

/// <summary>
/// Moves its pointer to the controller cursor; the screen centre is at the view's position.
/// </summary>
public class ViewPointer : View
{
	private Transform pointer;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		pointer = GetElement<Transform>("*/Pointer");
	}

	protected override void UpdateView()
	{
		pointer.position = transform.position + ControllerEmulatedFingerSession.position - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
	}
}
