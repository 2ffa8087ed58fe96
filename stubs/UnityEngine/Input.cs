// Stand-in for UnityEngine.Input: keys fed by the host (PressKey/ReleaseKey); a press or release counts until the end of the next Engine.Frame.
using System.Collections.Generic;
namespace UnityEngine;
public enum KeyCode
{
	Space, Return, Escape, Backspace, LeftArrow, RightArrow, UpArrow, DownArrow, E, F, Q
}
public static class Input
{
	static HashSet<KeyCode> held = new(), down = new(), up = new();
	public static bool GetKey(KeyCode key) => held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetKeyUp(KeyCode key) => up.Contains(key);
	public static bool anyKeyDown => down.Count > 0;
	public static void PressKey(KeyCode key)
	{
		if (held.Add(key)) down.Add(key);
	}
	public static void ReleaseKey(KeyCode key)
	{
		if (held.Remove(key)) up.Add(key);
	}
	internal static void EndFrame()
	{
		down.Clear();
		up.Clear();
	}
	internal static void Clear()
	{
		EndFrame();
		held.Clear();
	}
}
