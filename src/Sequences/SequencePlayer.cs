/*
 * Times its sequence with frame deltas and samples each ticking text at the elapsed fraction. When
 * the length is reached it stops, then fires the completion callback once.
 */
using System;
using UnityEngine;

namespace Sequences
{
	/// <summary>
	/// Plays its sequence over sequence.length seconds of frame time, counting its ticking texts, then calls back.
	/// </summary>
	public class SequencePlayer : MonoBehaviour
	{
		public Sequence sequence = new Sequence();
		public TickingTk2dText[] ticking = {};

		public bool isPlaying { get; private set; }

		private float time;
		private Action onComplete;

		public void Play(Action pOnComplete = null)
		{
			time = 0;
			onComplete = pOnComplete;
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			onComplete = null;
		}

		public void SampleEnd()
		{
			time = sequence.length;
			Sample(1);
		}

		private void Sample(float pAt)
		{
			foreach(TickingTk2dText text in ticking) text.Sample(pAt);
		}

		private void Update()
		{
			if(!isPlaying)
				return;
			time += Time.deltaTime;
			// The fraction is clamped at 1: with length 2 and 2.1 s elapsed, texts are sampled at
			// 1.
			Sample(Mathf.Min(time / sequence.length, 1));
			if(time < sequence.length)
				return;
			// Stop clears onComplete, so the callback is kept first; a callback that calls Play
			// starts a fresh run.
			Action done = onComplete;
			Stop();
			if(done != null) done();
		}
	}
}
