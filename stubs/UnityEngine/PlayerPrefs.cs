// Stand-in for UnityEngine.PlayerPrefs: saved settings in the file named by PLAYERPREFS_PATH (one "key<TAB>type<TAB>value" line each, escaped), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
namespace UnityEngine;
public static class PlayerPrefs
{
	static Dictionary<string, object> prefs;
	static string path;
	static Dictionary<string, object> D
	{
		get
		{
			if (prefs != null) return prefs;
			prefs = new();
			path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".rhythm-platformer.playerprefs");
			if (File.Exists(path))
				foreach (var p in File.ReadLines(path).Select(l => l.Split('\t')))
				{
					var v = Regex.Unescape(p[2]);
					prefs[Regex.Unescape(p[0])] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
			return prefs;
		}
	}
	internal static void Reload() => prefs = null;
	public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
	public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
	public static void SetInt(string key, int value) => Set(key, value);
	public static void SetFloat(string key, float value) => Set(key, value);
	public static void SetString(string key, string value) => Set(key, value);
	public static bool HasKey(string key) => D.ContainsKey(key);
	public static void DeleteKey(string key)
	{
		D.Remove(key);
		Save();
	}
	/// <summary>
	/// Every set or delete rewrites the whole file at once, while Unity keeps changes in memory
	/// until Save or quit.
	/// </summary>
	static void Set(string key, object value)
	{
		D[key] = value;
		Save();
	}
	public static void Save()
	{
		var d = D;
		File.WriteAllLines(path, d.Select(p => Regex.Escape(p.Key) + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Regex.Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
	}
}
