// Stand-in for UnityEngine.Object: the base of every engine object, with Unity's "destroyed equals null" rule; no engine runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine;
public class Object
{
	static int count;
	internal int id = ++count;
	internal bool destroyed;
	public virtual string name { get; set; } = "";
	public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !(o is null || o.destroyed);
	public override bool Equals(object o) => ReferenceEquals(this, o);
	public override int GetHashCode() => id;
	public static void Destroy(Object obj)
	{
		if (obj is GameObject g) Engine.Kill(g);
		else if (obj is Component c) Engine.Kill(c);
		else obj?.destroyed = true;
	}
	public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.scene = null;
	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	public static T[] FindObjectsOfType<T>() where T : Object
	{
		var r = new List<T>();
		foreach (var g in Engine.objects)
			if (g.activeInHierarchy) r.AddRange(g.comps.Prepend<Object>(g).OfType<T>());
		return r.ToArray();
	}
	public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
	public static T Instantiate<T>(T original, Transform parent) where T : Object
	{
		// Anything that is neither a GameObject nor a Component is copied with MemberwiseClone, so
		// a list field is shared with the original, unlike Unity, which copies serialized data.
		if (original is not GameObject && original is not Component)
		{
			var o = (T)original.MemberwiseClone();
			o.name += "(Clone)";
			return o;
		}
		var src = (original as Component)?.gameObject ?? original as GameObject;
		var map = new Dictionary<Object, Object>();
		Engine.defer++;
		try
		{
			var t = Clone(src, map).transform;
			// Each instance field of every copied script is copied here, private and
			// non-serialized ones included, whereas Unity copies only serialized fields.
			foreach (var p in map)
				if (p.Key is Component && p.Key is not Transform)
					for (var c = p.Key.GetType(); c != typeof(Component); c = c.BaseType)
						if (c != typeof(MonoBehaviour))
							foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
			t.name = src.name + "(Clone)";
			if (parent is null)
			{
				t.localPosition = src.transform.position;
				t.localRotation = src.transform.rotation;
			}
			else t.SetParent(parent, false);
		}
		finally { Engine.EndDefer(); }
		return (T)map[original];
	}
	static GameObject Clone(GameObject s, Dictionary<Object, Object> map)
	{
		var g = new GameObject(s.name) { act = s.act, tag = s.tag, layer = s.layer };
		Transform t = g.transform, st = s.transform;
		map[s] = g;
		map[st] = t;
		t.localPosition = st.localPosition;
		t.localRotation = st.localRotation;
		t.localScale = st.localScale;
		foreach (var c in s.comps)
			if (c is not Transform) map[c] = g.Attach(c.GetType());
		foreach (Transform k in st) Clone(k.gameObject, map).transform.SetParent(t, false);
		return g;
	}
	static object Remap(object v, Dictionary<Object, Object> map)
	{
		if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
		if (v is Array a)
		{
			var r = (Array)a.Clone();
			for (int i = 0; i < r.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
			return r;
		}
		if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
		{
			var r = (IList)Activator.CreateInstance(v.GetType());
			foreach (var e in l) r.Add(Remap(e, map));
			return r;
		}
		return v;
	}
}
