namespace RenvaTra.ChainReactions
{
	/// <summary>
	/// One event of a ChainReaction: begun once, then stepped each frame until Step returns true.
	/// </summary>
	public abstract class ChainReactionEvent
	{
		private bool begun;

		internal void DoBegin()
		{
			if (!begun)
			{
				begun = true;
				Begin();
			}
		}

		protected virtual void Begin()
		{
		}

		public abstract bool Step(float pDeltaTime);
	}
}
