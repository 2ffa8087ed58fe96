using UnityEngine;

namespace RenvaTra.InCommon
{
	/// <summary>
	/// The outcome of a check or operation and the object it concerns.
	/// </summary>
	public struct OperationResultMessage
	{
		public bool success;
		public string message;
		public Object source;

		public static void LogFailure(OperationResultMessage pMessage)
		{
			if (!pMessage.success)
			{
				Debug.LogWarning(pMessage.source.name + ": " + pMessage.message);
			}
		}
	}
}
