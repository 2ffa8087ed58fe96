/*
 * A view offering the next flag tier: back and buy buttons, tier and cost texts, current and
 * maximum flag counters that count between two numbers, and loop and juice animations.
 * OnValidateView only binds these fields to named child elements; the view itself fills in no
 * values and plays nothing.
 */
using UnityEngine;
using RenvaTra.InCommon;
using Sequences;

public class ViewAskBuyFlags : View
{
	public DefaultButton buttonBack;
	public DefaultButton buttonBuy;
	public GlobalizedTierText textFlagUpgrade;
	public tk2dTextMesh textMaxFlagsCost;
	public TickingTk2dText textFlagsCurrent;
	public TickingTk2dText textFlagsMax;
	public tk2dTextMesh textIncreaseNumber;
	public tk2dTextMesh textShowIncreasedNumber;
	public AnimatorStatePlayer animationInLoop;
	/// <summary>
	/// Not bound in OnValidateView, so it keeps whatever value is serialized on the object.
	/// </summary>
	public string animationMaxedLoop;
	public GameObject groupBuyButton;
	public SequencePlayer sequenceAdLoop;
	public SequencePlayer sequenceJuice;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonBack				= GetElement<DefaultButton>("*/ButtonBack");
		buttonBuy				= GetElement<DefaultButton>("*/ButtonBuy");
		textFlagUpgrade			= GetElement<GlobalizedTierText>("*/TextFlagUpgrade");
		textMaxFlagsCost		= GetElement<tk2dTextMesh>("*/TextMaxFlagsCost");
		textFlagsCurrent		= GetElement<TickingTk2dText>("*/TextFlagsCurrent");
		textFlagsMax			= GetElement<TickingTk2dText>("*/TextFlagsMax");
		textIncreaseNumber		= GetElement<tk2dTextMesh>("*/TextIncreaseNumber");
		textShowIncreasedNumber	= GetElement<tk2dTextMesh>("*/TextShowIncreasedNumber");
		animationInLoop			= GetElement<AnimatorStatePlayer>("*/AnimationInLoop");
		groupBuyButton			= Group("*/GroupBuyButton");
		sequenceAdLoop			= GetElement<SequencePlayer>("*/_Sequences/SequenceAdLoop");
		sequenceJuice			= GetElement<SequencePlayer>("*/_Sequences/SequenceJuice");
	}
}
