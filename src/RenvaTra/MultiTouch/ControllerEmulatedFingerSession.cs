using UnityEngine;

namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// The controller cursor, which stands in for a finger.
	/// </summary>
	public static class ControllerEmulatedFingerSession
	{
		public static Vector3 position;

		public static void SetPosition(Vector3 pPosition)
		{
			position = pPosition;
		}
	}
}
