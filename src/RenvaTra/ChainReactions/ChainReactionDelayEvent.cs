/*
 * Done once its stepped deltas add up to its duration; a duration of zero or less ends on the
 * first step.
 */
namespace RenvaTra.ChainReactions
{
	public class ChainReactionDelayEvent : ChainReactionEvent
	{
		private float duration, elapsed;

		public ChainReactionDelayEvent(float pDuration)
		{
			duration = pDuration;
		}

		public override bool Step(float pDeltaTime)
		{
			elapsed += pDeltaTime;
			return elapsed >= duration;
		}
	}
}
