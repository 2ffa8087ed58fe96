// Stand-in for UnityEngine.Component: a part of a GameObject; no engine runs here.
namespace UnityEngine;
public class Component : Object
{
	internal GameObject go;
	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get => go.name; set => go.name = value; }
	/// <summary>
	/// Write-only here; Unity's Component.tag can also be read.
	/// </summary>
	public string tag { set => go.tag = value; }
	public bool CompareTag(string tag) => go.tag == tag;
	public T GetComponent<T>() => go.GetComponent<T>();
	public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInParent<T>()
	{
		for (var t = transform; t is not null; t = t.parent)
			if (t.GetComponent<T>() is T c) return c;
		return default;
	}
}
