/*
 * The pause menu: level select, restart, resume and swag store buttons, a cursor start point, and
 * the level's number and records, which only SetupPauseMenu writes.
 */
using UnityEngine;
using RenvaTra.InCommon;

public class ViewGamePause : View
{
	public DefaultButton buttonLevelSelect;
	public DefaultButton buttonRestart;
	public DefaultButton buttonResume;
	public DefaultButton buttonSwagStore;
	public Transform cursorStartLocation;
	private tk2dTextMesh textLevelNumber;
	private tk2dTextMesh textBestTime;
	private tk2dTextMesh textFewestDeaths;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonLevelSelect	= GetElement<DefaultButton>("*/ButtonLevelSelect");
		buttonRestart		= GetElement<DefaultButton>("*/ButtonRestart");
		buttonResume		= GetElement<DefaultButton>("*/ButtonResume");
		buttonSwagStore		= GetElement<DefaultButton>("*/ButtonSwagStore");
		cursorStartLocation	= GetElement<Transform>("*/CursorStartLocation");
		textLevelNumber		= GetElement<tk2dTextMesh>("*/TextLevelNumber");
		textBestTime		= GetElement<tk2dTextMesh>("*/TextBestTime");
		textFewestDeaths	= GetElement<tk2dTextMesh>("*/TextFewestDeaths");
	}

	/// <summary>
	/// A level never finished (best time 1e9, fewest deaths -1) shows "--" for both records.
	/// </summary>
	public void SetupPauseMenu(LevelObject pLevel)
	{
		textLevelNumber.text	= pLevel.levelNumber.ToString();
		// The float is compared for exact equality with 1e9, so only that exact value counts as
		// unset.
		textBestTime.text		= pLevel.bestTime == 1e9f ? "--" : pLevel.GetTimeAsString(pLevel.bestTime);
		// Any negative count shows "--", and zero shows as "0".
		textFewestDeaths.text	= pLevel.fewestDeaths < 0 ? "--" : pLevel.fewestDeaths.ToString();
	}
}
