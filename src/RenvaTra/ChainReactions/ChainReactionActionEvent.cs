/*
 * Runs its action once when begun and is done on its first step.
 */
using System;

namespace RenvaTra.ChainReactions
{
	public class ChainReactionActionEvent : ChainReactionEvent
	{
		private Action action;

		public ChainReactionActionEvent(Action pAction)
		{
			action = pAction;
		}

		protected override void Begin()
		{
			action();
		}

		public override bool Step(float pDeltaTime)
		{
			return true;
		}
	}
}
