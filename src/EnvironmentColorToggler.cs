/*
 * Toggles an animator between the On and Off states on beats from a randomly chosen pattern. Each
 * tick flips the state and, while activated, snaps the animator to it.
 */
using UnityEngine;

using RenvaTra.Signals;

public class EnvironmentColorToggler : TickReceiverAnimator
{
	private const string ON_STATE 	= "On";
	
	private const string OFF_STATE 	= "Off";

	private bool on = false;

	public BeatPatternDatabase[] beatPatterns;

	private void Start()
	{
		beatPattern 	= beatPatterns[Random.Range(0, beatPatterns.Length)];
		on = startState == ON_STATE;
	}

	protected override bool IsBeatTrue()
	{
		int offset;
		if(on)
		{
			offset 			= GetBeatOffset(OFF_STATE);
		}
		else
		{
			offset 			= GetBeatOffset(ON_STATE);
		}

		// While waitBeats exceeds the offset of the state to switch into, beats are skipped one at
		// a time. A true beat stores that offset, so when the next state's offset is smaller the
		// toggler waits out the difference.
		if(waitBeats > offset)
		{
			waitBeats--;
		}
		else
		{
			bool response 			= beatPattern.pattern[GetWrappedBeatIndex(offset + beatPatternIndex)];

			if(response)
			{
				waitBeats = offset;
			}

			return response;
		}

		return false;
	}

	protected override void OnActivate()
	{
		if(on)
		{
			animator.CrossFade(ON_STATE, 0f, 0, 0f);
		}
		else
		{
			animator.CrossFade(OFF_STATE, 0f, 0, 0f);
		}
	}

	protected override void OnDeactivate()
	{
	}

	public override void Reset()
	{
		base.Reset();
		on = startState == ON_STATE;
		waitBeats = 0;
	}

	protected override void OnTickSignal(SignalObject signal, int beatPatternIndex)
	{
		on = !on;

		if(activated)
		{
			if(on)
			{
				animator.CrossFade(ON_STATE, 0f, 0, 0f);
			}
			else
			{
				animator.CrossFade(OFF_STATE, 0f, 0, 0f);
			}
		}
	}
}
