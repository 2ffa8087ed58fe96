/*
 * View with no validation checks and no enable or disable behaviour beyond the base View.
 */
using UnityEngine;

using RenvaTra.Signals;
using RenvaTra.MultiTouch;
using RenvaTra.Globalization;


public class ViewWallpaper : View
{	
	protected override void OnValidateView(RenvaTra.InCommon.OperationResultHandler pResultHandler)
	{	
	}

	protected override void OnViewEnabled()
	{
	}

	protected override void OnViewDisabled()
	{
	}
}
