using UnityEngine;

namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// One finger touching the screen.
	/// </summary>
	public class FingerSession
	{
		private Vector2 fingerPosition;

		public FingerSession(Vector2 pPosition)
		{
			fingerPosition = pPosition;
		}

		public virtual Vector2 GetPosition()
		{
			return fingerPosition;
		}
	}
}
