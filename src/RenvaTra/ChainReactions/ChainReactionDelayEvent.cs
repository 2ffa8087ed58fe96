namespace RenvaTra.ChainReactions
{
	public class ChainReactionDelayEvent : ChainReactionEvent
	{
		private float duration;

		private float elapsed;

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
