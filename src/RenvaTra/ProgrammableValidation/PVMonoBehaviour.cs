using UnityEngine;
using RenvaTra.InCommon;

namespace RenvaTra.ProgrammableValidation
{
	/// <summary>
	/// A behaviour that validates itself on Awake; failures are logged as warnings.
	/// </summary>
	public class PVMonoBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
			OnValidation(OperationResultMessage.LogFailure);
		}

		protected virtual void OnValidation(OperationResultHandler pResultHandler)
		{
		}

		protected bool AssertNotNull<T>(T pObject, string pName)
		{
			return AssertTrue(pObject != null, pName + " is null");
		}

		protected bool AssertTrue(bool pCondition, string pMessage)
		{
			OperationResultMessage.LogFailure(new OperationResultMessage { success = pCondition, message = pMessage, source = this });
			return pCondition;
		}

		protected bool AssertTagExists(string pTag)
		{
			return AssertTrue(!string.IsNullOrEmpty(pTag), "tag " + pTag + " does not exist");
		}

		protected bool AssertLayerExists(string pLayer)
		{
			return AssertTrue(LayerMask.NameToLayer(pLayer) >= 0, "layer " + pLayer + " does not exist");
		}

		/// <summary>
		/// pPath null: the T on this object; otherwise the T at a '/'-separated path of child names, "*" standing for any depth.
		/// </summary>
		protected T GetElement<T>(string pPath = null)
		{
			return pPath == null ? GetComponent<T>() : FindElement<T>(transform, pPath.Split('/'), 0);
		}

		private T FindElement<T>(Transform pFrom, string[] pNames, int pIndex)
		{
			if (pIndex == pNames.Length)
			{
				return pFrom.GetComponent<T>();
			}
			T found = default(T);
			if (pNames[pIndex] == "*")
			{
				found = FindElement<T>(pFrom, pNames, pIndex + 1);
			}
			foreach (Transform child in pFrom)
			{
				if (found == null && (pNames[pIndex] == "*" || child.name == pNames[pIndex]))
				{
					found = FindElement<T>(child, pNames, pNames[pIndex] == "*" ? pIndex : pIndex + 1);
				}
			}
			return found;
		}
	}
}
