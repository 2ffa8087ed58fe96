/*
 * Tracks one finger's current position and the listeners it is pressing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// One finger touching the screen.
	/// </summary>
	public class FingerSession
	{
		private Vector2 fingerPosition;
		/// <summary>
		/// InputListener adds itself here on press or slide-in, and removes itself on slide-out.
		/// </summary>
		public readonly List<InputListener> pressed = new List<InputListener>();

		public FingerSession(Vector2 pPosition)
		{
			fingerPosition = pPosition;
		}

		public Vector2 GetPosition()
		{
			return fingerPosition;
		}

		public void SetPosition(Vector2 pPosition)
		{
			fingerPosition = pPosition;
		}
	}
}
