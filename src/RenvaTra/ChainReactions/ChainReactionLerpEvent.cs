using System;

namespace RenvaTra.ChainReactions
{
	/// <summary>
	/// Hands the value lerped from pFrom to pTo over pDuration seconds to pOnValue each frame.
	/// </summary>
	public class ChainReactionLerpEvent<T> : ChainReactionEvent
	{
		private T from, to;
		private float duration, elapsed;
		private Func<T, T, float, T> lerp;
		private Action<T> onValue;

		public ChainReactionLerpEvent(T pFrom, T pTo, float pDuration, Func<T, T, float, T> pLerp, Action<T> pOnValue)
		{
			from = pFrom;
			to = pTo;
			duration = pDuration;
			lerp = pLerp;
			onValue = pOnValue;
		}

		public override bool Step(float pDeltaTime)
		{
			elapsed += pDeltaTime;
			float t = elapsed >= duration ? 1f : elapsed / duration;
			onValue(lerp(from, to, t));
			return t >= 1f;
		}
	}
}
