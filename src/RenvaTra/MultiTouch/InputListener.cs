/*
 * Turns finger events into callbacks and keeps the finger's pressed list in step: pressing or
 * sliding in adds this listener, sliding out removes it, and releases leave the list unchanged.
 */
using System;
using UnityEngine;

namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// Receives a touch device's finger events and hands them to its Action fields.
	/// </summary>
	public class InputListener : MonoBehaviour
	{
		/// <summary>
		/// Any callback may be null; the pressed list is still updated.
		/// </summary>
		public Action<FingerSession> onPressed;
		public Action<FingerSession> onReleaseInside;
		public Action<FingerSession> onReleaseOutside;
		public Action<FingerSession> onSlideIn;
		public Action<FingerSession> onSlideOut;

		public void PressInside(FingerSession pSession)
		{
			pSession.pressed.Add(this);
			onPressed?.Invoke(pSession);
		}

		public void ReleaseInside(FingerSession pSession)
		{
			onReleaseInside?.Invoke(pSession);
		}

		public void ReleaseOutside(FingerSession pSession)
		{
			onReleaseOutside?.Invoke(pSession);
		}

		public void SlideIn(FingerSession pSession)
		{
			pSession.pressed.Add(this);
			onSlideIn?.Invoke(pSession);
		}

		public void SlideOut(FingerSession pSession)
		{
			pSession.pressed.Remove(this);
			onSlideOut?.Invoke(pSession);
		}
	}
}
