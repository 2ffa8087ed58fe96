/*
 * Runs queued events in order from Update. Each event is begun when it reaches the head and
 * stepped with the frame's delta until it reports done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.ChainReactions
{
	/// <summary>
	/// A queue of events run one after another by Update(); events added while it runs go to the end.
	/// </summary>
	public class ChainReaction
	{
		private List<ChainReactionEvent> events = new List<ChainReactionEvent>();

		public int Count { get { return events.Count; } }

		public void Add(ChainReactionEvent pEvent)
		{
			events.Add(pEvent);
		}

		public void AddAction(Action pAction)
		{
			Add(new ChainReactionActionEvent(pAction));
		}

		public void AddDelay(float pDuration)
		{
			Add(new ChainReactionDelayEvent(pDuration));
		}

		public void AddEnumerable(IEnumerable pEnumerable)
		{
			Add(new ChainReactionEnumerableEvent(pEnumerable));
		}

		public void Clear()
		{
			events.Clear();
		}

		public void Update()
		{
			// Only the first event stepped in a frame gets the frame time. Example: an action,
			// then a 0.5 s delay: the action finishes, and the delay begins and is stepped with 0
			// that frame.
			float deltaTime = Time.deltaTime;
			while (events.Count > 0)
			{
				ChainReactionEvent current = events[0];
				current.DoBegin();
				// Begin may clear the queue; then this event is not stepped, and the loop
				// continues with whatever was added since.
				if (events.Count > 0 && events[0] == current)
				{
					if (!current.Step(deltaTime))
					{
						return;
					}
					events.Remove(current);
					deltaTime = 0f;
				}
			}
		}

		/// <summary>
		/// Begins every queued event that has not yet begun, without stepping any of them.
		/// </summary>
		public void DoBeginOnAllRemainingEvents()
		{
			for (int i = 0; i < events.Count; i++)
			{
				events[i].DoBegin();
			}
		}
	}
}
