using System.Collections;

namespace RenvaTra.ChainReactions
{
	/// <summary>
	/// Steps an enumerable once a frame until it ends.
	/// </summary>
	public class ChainReactionEnumerableEvent : ChainReactionEvent
	{
		private IEnumerable enumerable;
		private IEnumerator enumerator;

		public ChainReactionEnumerableEvent(IEnumerable pEnumerable)
		{
			enumerable = pEnumerable;
		}

		protected override void Begin()
		{
			enumerator = enumerable.GetEnumerator();
		}

		public override bool Step(float pDeltaTime)
		{
			return !enumerator.MoveNext();
		}
	}
}
