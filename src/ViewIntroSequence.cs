using RenvaTra.InCommon;

public class ViewIntroSequence : View
{
	public BeatSequence introBeatSequence;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		// Fetched directly under the view, not under _Sequences like the other views' sequences.
		introBeatSequence = GetElement<BeatSequence>("*/IntroBeatSequence");
	}
}
