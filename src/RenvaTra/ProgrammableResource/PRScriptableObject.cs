using UnityEngine;
using RenvaTra.InCommon;

namespace RenvaTra.ProgrammableResource
{
	/// <summary>
	/// An asset that validates itself; its asserts report through the handler given to OnValidation.
	/// </summary>
	public class PRScriptableObject : ScriptableObject
	{
		private OperationResultHandler resultHandler;

		public virtual void OnValidation(OperationResultHandler pHandler)
		{
			resultHandler = pHandler;
		}

		protected bool AssertNotNull<T>(T pObject, string pName)
		{
			return AssertTrue(pObject != null, pName + " is null");
		}

		protected bool AssertTrue(bool pCondition, string pMessage)
		{
			resultHandler(new OperationResultMessage { success = pCondition, message = pMessage, source = this });
			return pCondition;
		}
	}
}
