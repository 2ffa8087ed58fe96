using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.ProgrammableResource
{
	/// <summary>
	/// The instances of a pool and those of them in use.
	/// </summary>
	[Serializable]
	public class PoolHome
	{
		public List<Component> inUse = new List<Component>();

		public List<Component> instances = new List<Component>();

		public Component[] GetAll()
		{
			return instances.ToArray();
		}
	}
}
