/*
 * A view selling gold in three amount and price steps, which also shows the gold owned. Only
 * PlayIncreaseGold does anything beyond binding fields.
 */
using RenvaTra.InCommon;
using Sequences;

public class ViewAskBuyGold : View
{
	public DefaultButton buttonBack;
	public DefaultButton buttonGoldStep1;
	public DefaultButton buttonGoldStep2;
	public DefaultButton buttonGoldStep3;
	public tk2dTextMesh textGoldOwned;
	public tk2dTextMesh textGoldStep1Amount;
	public tk2dTextMesh textGoldStep1Cost;
	public tk2dTextMesh textGoldStep2Amount;
	public tk2dTextMesh textGoldStep2Cost;
	public tk2dTextMesh textGoldStep3Amount;
	public tk2dTextMesh textGoldStep3Cost;

	private TickingTk2dText tickingGoldOwned;
	private SequencePlayer sequenceIncreaseGold;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonBack			= GetElement<DefaultButton>("*/ButtonBack");
		buttonGoldStep1		= GetElement<DefaultButton>("*/ButtonGoldStep1");
		buttonGoldStep2		= GetElement<DefaultButton>("*/ButtonGoldStep2");
		buttonGoldStep3		= GetElement<DefaultButton>("*/ButtonGoldStep3");
		textGoldOwned		= GetElement<tk2dTextMesh>("*/TextGoldOwned");
		// Looked up on the same element path as textGoldOwned, so that element carries both a text
		// mesh and the counter.
		tickingGoldOwned	= GetElement<TickingTk2dText>("*/TextGoldOwned");
		textGoldStep1Amount	= GetElement<tk2dTextMesh>("*/TextGoldStep1Amount");
		textGoldStep1Cost	= GetElement<tk2dTextMesh>("*/TextGoldStep1Cost");
		textGoldStep2Amount	= GetElement<tk2dTextMesh>("*/TextGoldStep2Amount");
		textGoldStep2Cost	= GetElement<tk2dTextMesh>("*/TextGoldStep2Cost");
		textGoldStep3Amount	= GetElement<tk2dTextMesh>("*/TextGoldStep3Amount");
		textGoldStep3Cost	= GetElement<tk2dTextMesh>("*/TextGoldStep3Cost");
		sequenceIncreaseGold	= GetElement<SequencePlayer>("*/_Sequences/SequenceIncreaseGold");
	}

	/// <summary>
	/// SetRange samples 0, so pFrom shows at once. The count reaches pTo only once something
	/// samples the counter at 1, and the increase sequence is then started.
	/// </summary>
	public void PlayIncreaseGold(int pFrom, int pTo)
	{
		tickingGoldOwned.SetRange(pFrom, pTo);
		sequenceIncreaseGold.Play();
	}
}
