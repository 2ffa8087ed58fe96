using UnityEngine;
using RenvaTra.InCommon;

public class ViewHome : View
{
	public DefaultButton buttonLevelSelect;
	public DefaultButton buttonSwagStore;
	public DefaultButton buttonBuyMusic;
	public DefaultButton buttonWatchMax;
	public tk2dTextMesh textDeathCounter;
	public GameObject groupNewVideo;
	public ImageSwitcher watchMaxImages;
	public Transform cursorStartLocation;

	/// <summary>
	/// Every field assigned here is overwritten on validation, so inspector values do not last.
	/// </summary>
	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonLevelSelect	= GetElement<DefaultButton>("*/ButtonLevelSelect");
		buttonSwagStore		= GetElement<DefaultButton>("*/ButtonSwagStore");
		buttonBuyMusic		= GetElement<DefaultButton>("*/ButtonBuyMusic");
		buttonWatchMax		= GetElement<DefaultButton>("*/ButtonWatchMax");
		textDeathCounter	= GetElement<tk2dTextMesh>("*/TextDeathCounter");
		groupNewVideo		= Group("*/GroupNewVideo");
		watchMaxImages		= GetElement<ImageSwitcher>("*/WatchMaxImages");
		cursorStartLocation	= GetElement<Transform>("*/CursorStartLocation");
	}
}
