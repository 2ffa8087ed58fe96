/*
 * Switches between application states. ChangeState attaches the new state and restarts the preload
 * stack. Each Update steps that preload; once it is done, the old state ends and the new one
 * begins. The current state is updated only while nothing is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Applications
{
	/// <summary>
	/// Runs one ApplicationState at a time; a new state's preload routine is stepped over frames before it begins.
	/// </summary>
	public class ApplicationStateRunner
	{
		public ApplicationState current { get; private set; }

		internal Dictionary<string, Component> loaded = new Dictionary<string, Component>();
		private ApplicationSession session;
		private ApplicationState pending;

		/// <summary>
		/// Holds nested preloads: a yielded IEnumerable is pushed and run to its end before its
		/// parent resumes.
		/// </summary>
		private Stack<IEnumerator> preload = new Stack<IEnumerator>();

		public ApplicationStateRunner(ApplicationSession pSession)
		{
			session = pSession;
		}

		public void ChangeState(ApplicationState pState)
		{
			pState.Attach(this, session);
			pending = pState;
			preload.Clear();
			preload.Push(pState.PreloadRoutine().GetEnumerator());
		}

		public void Update()
		{
			if (pending != null && StepPreload())
			{
				ApplicationState old = current;
				current = pending;
				pending = null;
				old?.End();
				current.Begin();
			}
			if (pending == null)
			{
				current.Update();
			}
		}

		private bool StepPreload()
		{
			while (preload.Count > 0)
			{
				IEnumerator routine = preload.Peek();
				if (!routine.MoveNext())
				{
					preload.Pop();
				}
				else if (routine.Current is IEnumerable)
				{
					preload.Push((routine.Current as IEnumerable).GetEnumerator());
				}
				else
				{
					// Any other yielded value, null included, ends stepping for this frame.
					return false;
				}
			}
			return true;
		}
	}
}
