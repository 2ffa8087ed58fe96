/*
 * The save-me prompt: yes, no, store and Twitter pack buttons, two alternative labels for the no
 * button, refill cost and max-increase texts, and a cursor start point. Its cat sequence is
 * private and reached only through TryPlayCatIn.
 */
using UnityEngine;
using RenvaTra.InCommon;
using Sequences;

public class ViewGameAskSaveMe : View
{
	public tk2dTextMesh textIncreaseMaxAmount;
	public tk2dTextMesh textRefillCost;
	public DefaultButton buttonYes;
	public DefaultButton buttonNo;
	public DefaultButton buttonStore;
	public DefaultButton buttonTwitterPackSmall;
	public tk2dTextMesh buttonNoNormalText;
	public tk2dTextMesh buttonNoChallengeText;
	public Transform cursorStartLocation;
	private SequencePlayer sequenceCatIn;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		textIncreaseMaxAmount	= GetElement<tk2dTextMesh>("*/TextIncreaseMaxAmount");
		textRefillCost			= GetElement<tk2dTextMesh>("*/TextRefillCost");
		buttonYes				= GetElement<DefaultButton>("*/ButtonYes");
		buttonNo				= GetElement<DefaultButton>("*/ButtonNo");
		buttonStore				= GetElement<DefaultButton>("*/ButtonStore");
		buttonTwitterPackSmall	= GetElement<DefaultButton>("*/ButtonTwitterPackSmall");
		buttonNoNormalText		= GetElement<tk2dTextMesh>("*/ButtonNoNormalText");
		buttonNoChallengeText	= GetElement<tk2dTextMesh>("*/ButtonNoChallengeText");
		cursorStartLocation		= GetElement<Transform>("*/CursorStartLocation");
		sequenceCatIn			= GetElement<SequencePlayer>("*/_Sequences/SequenceCatIn");
	}

	public void TryPlayCatIn()
	{
		// Repeated calls while the cat sequence runs do nothing, so it is never restarted partway
		// through.
		if(!sequenceCatIn.isPlaying)
			sequenceCatIn.Play();
	}
}
