using UnityEngine;
using RenvaTra.InCommon;
using Sequences;

public class ViewLevelSelect : View
{
	public DefaultButton buttonBack;
	public DefaultButton buttonRestorePurchases;
	public LevelSelectButton[] buttonArrayLevels;
	public DefaultButton buttonOneLifeChallenge;
	public DefaultButton buttonTimeAttack;
	public GameObject foreshadowingOneLifeChallenge;
	public GameObject foreshadowingTimeAttack;
	public tk2dTextMesh textOneLifeChallenge;
	public tk2dTextMesh textForeshadowingOneLifeChallenge;
	public tk2dTextMesh textTimeAttack;
	public tk2dTextMesh textForeshadowingTimeAttack;
	public SequencePlayer sequenceOutDefault;
	public SequencePlayer sequenceOutNoMoves;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonBack				= GetElement<DefaultButton>("*/ButtonBack");
		buttonRestorePurchases	= GetElement<DefaultButton>("*/ButtonRestorePurchases");
		// true includes inactive children; the array follows hierarchy order, not level number.
		buttonArrayLevels		= GetComponentsInChildren<LevelSelectButton>(true);
		buttonOneLifeChallenge	= GetElement<DefaultButton>("*/ButtonOneLifeChallenge");
		buttonTimeAttack		= GetElement<DefaultButton>("*/ButtonTimeAttack");
		foreshadowingOneLifeChallenge	= Group("*/ForeshadowingOneLifeChallenge");
		foreshadowingTimeAttack			= Group("*/ForeshadowingTimeAttack");
		textOneLifeChallenge				= GetElement<tk2dTextMesh>("*/TextOneLifeChallenge");
		textForeshadowingOneLifeChallenge	= GetElement<tk2dTextMesh>("*/TextForeshadowingOneLifeChallenge");
		textTimeAttack						= GetElement<tk2dTextMesh>("*/TextTimeAttack");
		textForeshadowingTimeAttack			= GetElement<tk2dTextMesh>("*/TextForeshadowingTimeAttack");
		sequenceOutDefault	= GetElement<SequencePlayer>("*/_Sequences/SequenceOutDefault");
		sequenceOutNoMoves	= GetElement<SequencePlayer>("*/_Sequences/SequenceOutNoMoves");
		// The default exit sequence; sequenceOutNoMoves is kept so a caller can swap it in.
		sequenceOut			= sequenceOutDefault;
	}
}
