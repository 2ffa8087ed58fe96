using UnityEngine;
using RenvaTra.Signals;

/// <summary>
/// Listens to the metronome tick and acts on the beats its pattern marks true (every beat
/// without a pattern).
/// </summary>
public class TickReceiverBase : MonoBehaviour
{
	[SerializeField]
	protected BeatPatternDatabase beatPattern;
	protected int beatPatternIndex;

	public void OnTick(SignalObject pSignal)
	{
		if(IsBeatTrue())
		{
			OnTickSignal(pSignal, beatPatternIndex);
		}
		beatPatternIndex++;
	}

	protected virtual bool IsBeatTrue()
	{
		return beatPattern == null || beatPattern.pattern[beatPatternIndex % beatPattern.pattern.Length];
	}

	protected virtual void OnTickSignal(SignalObject signal, int beatPatternIndex)
	{
	}

	public virtual void Reset()
	{
		beatPatternIndex = 0;
	}
}
