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
		private List<KeyValuePair<Action<SignalObject>, string>> listeners = new List<KeyValuePair<Action<SignalObject>, string>>();

		public void AddListener(Action<SignalObject> pListener, string pGroup)
		{
			listeners.Add(new KeyValuePair<Action<SignalObject>, string>(pListener, pGroup));
		}

		public void Invoke()
		{
			foreach (KeyValuePair<Action<SignalObject>, string> listener in listeners.ToArray())
			{
				listener.Key(this);
			}
		}

		public void ClearListeners(string pGroup)
		{
			listeners.RemoveAll(p => p.Value == pGroup);
		}

		public void ClearAllListeners()
		{
			listeners.Clear();
		}
	}
}
