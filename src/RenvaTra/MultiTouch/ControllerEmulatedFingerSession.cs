using UnityEngine;

namespace RenvaTra.MultiTouch
{
	/// <summary>
	/// A finger driven by a controller: its position is the shared controller cursor.
	/// </summary>
	public class ControllerEmulatedFingerSession : FingerSession
	{
		public static Vector3 position;

		public ControllerEmulatedFingerSession() : base(position)
		{
		}

		public static void SetPosition(Vector3 pPosition)
		{
			position = pPosition;
		}

		public override Vector2 GetPosition()
		{
			return position;
		}
	}
}
