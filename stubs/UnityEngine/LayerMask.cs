// Stand-in for UnityEngine.LayerMask: a bit mask of layers, with the project's layer names.
using System.Collections.Generic;
namespace UnityEngine;
public struct LayerMask
{
	static readonly Dictionary<string, int> layers = new() { ["Default"] = 0, ["Debris"] = 8, ["Ground"] = 9, ["Player"] = 10 };
	public int value { get; set; }
	public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var l) ? l : -1;
	public static int GetMask(params string[] layerNames)
	{
		int m = 0;
		foreach (var n in layerNames)
			if (NameToLayer(n) is var l and >= 0) m |= 1 << l;
		return m;
	}
}
