/*
 * Holds a module's assets as ScriptableObjects, looked up by type or by type and name; the first
 * match wins, and null is returned if none matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.InCommon;
using RenvaTra.ProgrammableResource;

namespace RenvaTra.Applications
{
	/// <summary>
	/// The assets a module holds, looked up by type and name.
	/// </summary>
	[Serializable]
	public class AttributeDatabase
	{
		public List<ScriptableObject> attributes = new List<ScriptableObject>();

		public T GetFirstAttribute<T>() where T : ScriptableObject
		{
			return attributes.Find(p => p is T) as T;
		}

		public T GetAttribute<T>(string pName) where T : ScriptableObject
		{
			return attributes.Find(p => p is T && p.name == pName) as T;
		}

		public void Validate()
		{
			// Only PRScriptableObject entries validate, and their failed asserts are logged as
			// warnings; other entries are skipped.
			foreach (ScriptableObject attribute in attributes)
			{
				(attribute as PRScriptableObject)?.OnValidation(OperationResultMessage.LogFailure);
			}
		}
	}
}
