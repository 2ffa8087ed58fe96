/*
 * View with no elements to bind and no work on enable or disable.
 */
using UnityEngine;

public class ViewTutorialTouch : View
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
