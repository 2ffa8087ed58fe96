/*
 * The end-of-game view: a continue button and three beat sequences for the ending, the transition
 * and the credits, bound by name.
 */
using RenvaTra.InCommon;

public class ViewGameFinished : View
{
	public DefaultButton buttonContinue;
	public BeatSequence sequenceEnding;
	public BeatSequence sequenceTransition;
	public BeatSequence sequenceCredits;

	protected override void OnValidateView(OperationResultHandler pResultHandler)
	{
		buttonContinue		= GetElement<DefaultButton>("*/ButtonContinue");
		sequenceEnding		= GetElement<BeatSequence>("*/_Sequences/SequenceEnding");
		sequenceTransition	= GetElement<BeatSequence>("*/_Sequences/SequenceTransition");
		sequenceCredits		= GetElement<BeatSequence>("*/_Sequences/SequenceCredits");
	}
}
