// Stand-in for UnityEngine.Input: keys and mouse position fed by the host (PressKey/ReleaseKey); a press or release counts until the end of the next Engine.Frame.
using System.Collections.Generic;
namespace UnityEngine;
public enum KeyCode
{
	None, Space, Return, Escape, Backspace, Tab, LeftArrow, RightArrow, UpArrow, DownArrow,
	A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	LeftShift, RightShift, LeftControl, RightControl
}
public static class Input
{
	static HashSet<KeyCode> held = new(), down = new(), up = new();
	public static Vector3 mousePosition { get; set; }
	public static bool GetKey(KeyCode key) => held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetKeyUp(KeyCode key) => up.Contains(key);
	public static bool anyKey => held.Count > 0;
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
		mousePosition = default;
	}
}
