// Stand-in for UnityEngine.SceneManagement: a scene is built by code registered under its name (stubs/Scenes) instead of loaded from a file.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine.SceneManagement;
public enum LoadSceneMode { Single, Additive }
public static class SceneManager
{
	static readonly Dictionary<string, Action> builders = new();
	internal static List<string> loaded = new();
	internal static string building, active;
	public static void RegisterBuilder(string sceneName, Action builder) => builders[sceneName] = builder;
	public static bool IsLoaded(string sceneName) => loaded.Contains(sceneName);
	public static GameObject[] GetRootObjects(string sceneName) => Engine.objects.Where(g => g.transform.parent is null && g.scene == sceneName).ToArray();
	public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
	{
		// A name with no registered builder throws KeyNotFoundException here, while Unity only
		// logs an error; the scene is built within this call rather than on the next frame as in
		// Unity.
		var build = builders[sceneName];
		if (mode == LoadSceneMode.Single)
		{
			foreach (var g in Engine.objects.ToArray())
				if (g.transform.parent is null && g.scene != null) Object.Destroy(g);
			loaded.Clear();
		}
		if (mode == LoadSceneMode.Single || active == null) active = sceneName;
		loaded.Add(sceneName);
		var outer = building;
		building = sceneName;
		Engine.defer++;
		try { build(); }
		finally
		{
			building = outer;
			Engine.EndDefer();
		}
	}
	public static void UnloadScene(string sceneName)
	{
		if (!loaded.Remove(sceneName)) return;
		foreach (var g in GetRootObjects(sceneName)) Object.Destroy(g);
		if (active == sceneName) active = loaded.FirstOrDefault();
	}
}
