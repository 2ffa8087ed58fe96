/*
 * A view offering the next lives tier: back and buy buttons, tier and cost texts, current and
 * maximum life counters that count between two numbers, and loop and juice animations.
 * OnValidateView only binds these fields to named child elements; the view itself fills in no
 * values.
 */
using UnityEngine;
using RenvaTra.InCommon;
using Sequences;

public class ViewAskBuyLives : View
{
	public DefaultButton buttonBack;
	public DefaultButton buttonBuy;
	public GlobalizedTierText textLifeUpgrade;
	public tk2dTextMesh textMaxLivesCost;
	public TickingTk2dText textLivesCurrent;
	public TickingTk2dText textLivesMax;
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
		textLifeUpgrade			= GetElement<GlobalizedTierText>("*/TextLifeUpgrade");
		textMaxLivesCost		= GetElement<tk2dTextMesh>("*/TextMaxLivesCost");
		textLivesCurrent		= GetElement<TickingTk2dText>("*/TextLivesCurrent");
		textLivesMax			= GetElement<TickingTk2dText>("*/TextLivesMax");
		textIncreaseNumber		= GetElement<tk2dTextMesh>("*/TextIncreaseNumber");
		textShowIncreasedNumber	= GetElement<tk2dTextMesh>("*/TextShowIncreasedNumber");
		animationInLoop			= GetElement<AnimatorStatePlayer>("*/AnimationInLoop");
		groupBuyButton			= Group("*/GroupBuyButton");
		sequenceAdLoop			= GetElement<SequencePlayer>("*/_Sequences/SequenceAdLoop");
		sequenceJuice			= GetElement<SequencePlayer>("*/_Sequences/SequenceJuice");
	}
}
