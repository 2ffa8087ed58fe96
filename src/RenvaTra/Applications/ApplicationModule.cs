using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.Applications
{
	/// <summary>
	/// The root of a module scene: its attribute database and the behaviours on the scene's root objects.
	/// </summary>
	public abstract class ApplicationModule : MonoBehaviour
	{
		public AttributeDatabase database = new AttributeDatabase();

		public List<MonoBehaviour> sceneRoots = new List<MonoBehaviour>();

		public abstract void Setup();
	}
}
