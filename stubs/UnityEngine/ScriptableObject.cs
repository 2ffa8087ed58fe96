// Stand-in for UnityEngine.ScriptableObject: a data object made in code here instead of loaded as an asset.
using System;
namespace UnityEngine;
public class ScriptableObject : Object
{
	public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	public static ScriptableObject CreateInstance(Type type)
	{
		var o = (ScriptableObject)Activator.CreateInstance(type, true);
		Engine.Send(o, "Awake");
		Engine.Send(o, "OnEnable");
		return o;
	}
}
