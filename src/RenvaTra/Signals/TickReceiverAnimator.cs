/*
 * Adds to the tick receiver an activation flag with hooks for subclasses. It also adds helpers
 * that look up how many beats a state waits and wrap a beat index into the pattern.
 */
using System;
using UnityEngine;

namespace RenvaTra.Signals
{
	/// <summary>
	/// A tick receiver that drives an animator while activated; offsetStates[i] waits offsetBeats[i] beats before it is entered.
	/// </summary>
	public class TickReceiverAnimator : TickReceiverBase
	{
		[SerializeField]
		protected Animator animator;
		[SerializeField]
		protected string startState;
		[SerializeField]
		private string[] offsetStates = new string[0];
		[SerializeField]
		private int[] offsetBeats = new int[0];
		protected bool activated;
		protected int waitBeats;

		public void Activate()
		{
			activated = true;
			OnActivate();
		}

		public void Deactivate()
		{
			activated = false;
			OnDeactivate();
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		protected int GetBeatOffset(string pState)
		{
			int i = Array.IndexOf(offsetStates, pState);
			// States not listed wait zero beats; offsetBeats needs at least as many entries as
			// offsetStates.
			return i < 0 ? 0 : offsetBeats[i];
		}

		protected int GetWrappedBeatIndex(int pIndex)
		{
			int length = beatPattern.pattern.Length;
			// Wraps negative indexes too: with a pattern of 4, index -1 gives (-1 % 4 + 4) % 4 =
			// 3, and 9 gives 1.
			return (pIndex % length + length) % length;
		}
	}
}
