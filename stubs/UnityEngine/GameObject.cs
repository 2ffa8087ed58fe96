// Stand-in for UnityEngine.GameObject: a named holder of components with active flags, tag, layer and its scene; no engine runs here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
namespace UnityEngine;
public sealed class GameObject : Object
{
	internal List<Component> comps = new();
	internal string scene;
	internal bool act = true;
	public GameObject(string name) : this(name, Type.EmptyTypes) { }
	public GameObject(string name, params Type[] components)
	{
		this.name = name;
		scene = SceneManager.building ?? SceneManager.active ?? "";
		Engine.objects.Add(this);
		transform = (Transform)Attach(typeof(Transform));
		foreach (var t in components) AddComponent(t);
	}
	public Transform transform { get; }
	public GameObject gameObject => this;
	public bool activeSelf => act;
	public bool activeInHierarchy => act && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
	public string tag { get; set; } = "Untagged";
	public int layer { get; set; }
	public string sceneName => transform.root.gameObject.scene;
	public void SetActive(bool value)
	{
		if (act == value) return;
		act = value;
		Engine.RefreshTree(this);
	}
	/// <summary>
	/// A tag that no object carries gives null in this stub, whereas Unity throws for a tag that is
	/// not defined in the project.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
	internal Component Attach(Type t)
	{
		var c = (Component)Activator.CreateInstance(t, true);
		c.go = this;
		comps.Add(c);
		return c;
	}
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type componentType)
	{
		foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			if (!comps.Exists(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
		var c = Attach(componentType);
		if (c is MonoBehaviour m) Engine.Refresh(m);
		return c;
	}
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
	public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
	public T[] GetComponentsInChildren<T>(bool includeInactive)
	{
		var r = new List<T>();
		Collect(r, includeInactive);
		return r.ToArray();
	}
	void Collect<T>(List<T> r, bool all)
	{
		if (!all && !activeInHierarchy) return;
		r.AddRange(comps.OfType<T>());
		foreach (var k in transform.kids) k.gameObject.Collect(r, all);
	}
}
