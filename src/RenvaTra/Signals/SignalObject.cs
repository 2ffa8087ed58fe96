using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Signals
{
	/// <summary>
	/// An asset that calls its listeners when invoked; listeners are added in groups that can be cleared together.
	/// </summary>
	public class SignalObject : ScriptableObject
	{
		private List<(Action<SignalObject> action, string group)> listeners = new List<(Action<SignalObject>, string)>();

		public void AddListener(Action<SignalObject> pListener, string pGroup)
		{
			listeners.Add((pListener, pGroup));
		}

		public void Invoke()
		{
			foreach (var listener in listeners.ToArray())
			{
				listener.action(this);
			}
		}

		public void ClearListeners(string pGroup)
		{
			listeners.RemoveAll(p => p.group == pGroup);
		}

		public void ClearAllListeners()
		{
			listeners.Clear();
		}
	}
}
