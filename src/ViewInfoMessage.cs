using System;
using RenvaTra.InCommon;
using RenvaTra.Globalization;

/// <summary>
/// A message box that shows the database text of a key, closed by its button.
/// </summary>
public class ViewInfoMessage : View
{
	public DefaultButton button;
	public string keyNoInternet;
	public string keyConnecting;
	public string keyNothingToRestore;
	public string keyPurchasesRestored;
	public string keyEveryplayDissabledDueToOldDevice;
	private Globalizedtk2dTextMesh textMessage;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		button		= GetElement<DefaultButton>("*/Button");
		textMessage	= GetElement<Globalizedtk2dTextMesh>("*/TextMessage");
	}

	public void TransitionIn(string pKey, Action pOnComplete)
	{
		textMessage.key = pKey;
		textMessage.ApplyAllContexts();
		TransitionIn(pOnComplete);
	}
}
