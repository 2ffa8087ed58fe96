// Stand-in for the Unity player loop (not Unity API): the host steps frames, sends focus and resets the world; messages are found by name as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
namespace UnityEngine;
public static class Engine
{
	internal static List<GameObject> objects = new();
	internal static int defer;
	static HashSet<(Collider2D, Collider2D)> touching = new();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new();
	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		var all = Behaviours();
		foreach (var m in all)
			if (m.on && !m.started)
			{
				m.started = true;
				Send(m, "Start");
			}
		// FixedUpdate runs exactly once per frame here, and triggers are checked after LateUpdate;
		// Unity runs FixedUpdate zero or more times per frame on a fixed step and sends trigger
		// messages from its physics step, before Update.
		foreach (var s in new[] { "FixedUpdate", "Update", "LateUpdate" })
			foreach (var m in all)
				if (m.on && m.started) Send(m, s);
		Triggers();
		foreach (var c in Object.FindObjectsOfType<Camera>())
			if (c.enabled)
			{
				SendAll(c.gameObject, "OnPreRender");
				SendAll(c.gameObject, "OnPostRender");
			}
		foreach (var a in Object.FindObjectsOfType<AudioSource>())
			if (a.enabled) a.Advance(deltaTime);
		Input.EndFrame();
	}
	public static void Reset()
	{
		foreach (var g in objects.ToArray())
			if (g.transform.parent is null) Object.Destroy(g);
		objects.Clear();
		touching.Clear();
		defer = 0;
		SceneManager.loaded.Clear();
		SceneManager.active = null;
		Time.time = Time.deltaTime = 0;
		Input.Clear();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.Reload();
	}
	public static void SendFocus(bool focus)
	{
		foreach (var m in Behaviours())
			if (m.on) Send(m, "OnApplicationFocus", focus);
	}
	static MonoBehaviour[] Behaviours() => objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
	internal static void Send(Object o, string name, params object[] args)
	{
		var t = o.GetType();
		if (!methods.TryGetValue((t, name), out var mi))
		{
			for (var b = t; mi == null && b != typeof(Object); b = b.BaseType)
				mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			methods[(t, name)] = mi;
		}
		mi?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
	static void SendAll(GameObject g, string name, params object[] args)
	{
		if (g)
			foreach (var m in g.GetComponents<MonoBehaviour>())
				if (m.on) Send(m, name, args);
	}
	internal static void Refresh(MonoBehaviour m)
	{
		if (defer > 0 || !m) return;
		if (!m.awoken && m.gameObject.activeInHierarchy)
		{
			m.awoken = true;
			Send(m, "Awake");
		}
		bool want = m && m.isActiveAndEnabled;
		if (want == m.on) return;
		m.on = want;
		Send(m, want ? "OnEnable" : "OnDisable");
	}
	internal static void RefreshTree(GameObject g)
	{
		if (defer > 0) return;
		foreach (var m in g.GetComponents<MonoBehaviour>()) Refresh(m);
		foreach (Transform k in g.transform) RefreshTree(k.gameObject);
	}
	internal static void EndDefer()
	{
		if (--defer == 0)
			foreach (var m in Behaviours()) Refresh(m);
	}
	internal static void Kill(GameObject g)
	{
		if (!objects.Remove(g)) return;
		foreach (var m in g.GetComponents<MonoBehaviour>())
			if (m.on)
			{
				m.on = false;
				Send(m, "OnDisable");
			}
		foreach (Transform k in g.transform) Kill(k.gameObject);
		foreach (var m in g.GetComponents<MonoBehaviour>())
			if (m.awoken) Send(m, "OnDestroy");
		foreach (var c in g.comps) c.destroyed = true;
		g.destroyed = true;
		g.transform.par?.kids.Remove(g.transform);
	}
	internal static void Kill(Component c)
	{
		if (!c.go.comps.Remove(c)) return;
		if (c is MonoBehaviour m)
		{
			if (m.on) Send(m, "OnDisable");
			m.on = false;
			if (m.awoken) Send(m, "OnDestroy");
		}
		c.destroyed = true;
	}
	static void Triggers()
	{
		var cs = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToArray();
		var now = new HashSet<(Collider2D, Collider2D)>();
		for (int i = 0; i < cs.Length; i++)
			for (int j = i + 1; j < cs.Length; j++)
			{
				Collider2D a = cs[i], b = cs[j];
				Bounds p = a.bounds, q = b.bounds;
				// Any overlapping pair with one trigger counts here; Unity sends 2D trigger
				// messages only when at least one of the two colliders has a Rigidbody2D.
				if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y)
					now.Add(a.id < b.id ? (a, b) : (b, a));
			}
		foreach (var (a, b) in now.Except(touching))
		{
			SendAll(a.gameObject, "OnTriggerEnter2D", b);
			SendAll(b.gameObject, "OnTriggerEnter2D", a);
		}
		foreach (var (a, b) in touching.Except(now))
		{
			SendAll(a.gameObject, "OnTriggerExit2D", b);
			SendAll(b.gameObject, "OnTriggerExit2D", a);
		}
		touching = now;
	}
}
