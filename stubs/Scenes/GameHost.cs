// Stand-in for the Unity player on a device: it loads the first scene, runs frames at 1/60 s and turns
// typed commands into taps, held and sliding fingers, keys and focus changes, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using RenvaTra.MultiTouch;

public static class GameHost
{
	public const float FRAME = 1f / 60f;
	const int MOVE_FRAMES = 10;
	static readonly Dictionary<string, FingerSession> held = new Dictionary<string, FingerSession>();
	static readonly List<(FingerSession finger, InputListener listener)> left = new List<(FingerSession, InputListener)>();

	/// <summary>Starts the game from a clean engine, as launching the app does.</summary>
	public static void Boot()
	{
		Engine.Reset();
		held.Clear();
		left.Clear();
		SceneBuilders.Register();
		SceneManager.LoadScene(SceneBuilders.FIRST_SCENE);
		Frames(1);
	}

	public static ApplicationMain main { get { return UnityEngine.Object.FindObjectOfType<ApplicationMain>(); } }

	public static void Frames(int pCount)
	{
		for (int i = 0; i < pCount; i++)
			Engine.Frame(FRAME);
	}

	public static void Wait(float pSeconds)
	{
		Frames(Mathf.Max(1, Mathf.RoundToInt(pSeconds / FRAME)));
	}

	public static InputListener Find(string pName)
	{
		return UnityEngine.Object.FindObjectsOfType<InputListener>().FirstOrDefault(p => p.name == pName && p.gameObject.activeInHierarchy);
	}

	/// <summary>Runs one command line; returns what it prints.</summary>
	public static string Run(string pLine)
	{
		string[] parts = pLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return "";
		string arg = parts.Length > 1 ? parts[1] : "", arg2 = parts.Length > 2 ? parts[2] : "";
		string name = parts[0] == "slide" ? arg2 : arg;
		FingerSession finger = new FingerSession(Vector2.zero);
		InputListener button = null;
		KeyCode key = default;
		if (parts[0] is "tap" or "hold" or "release" or "slide" && (button = Find(name)) == null)
			return "no button " + name;
		if (parts[0] is "move" or "slide" && !held.TryGetValue(arg, out finger))
			return "no finger on " + arg;
		if (parts[0] is "key" or "down" or "up" && !Enum.TryParse(Array.Find(Enum.GetNames<KeyCode>(), p => p.Equals(arg, StringComparison.OrdinalIgnoreCase)), out key))
			return "no key " + arg;
		switch (parts[0])
		{
			case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "tap":
				button.PressInside(finger);
				Frames(1);
				Lift(finger);
				Frames(1);
				break;
			case "hold":
				button.PressInside(held[arg] = finger);
				Frames(1);
				break;
			case "move":
				float step = float.Parse(arg2, System.Globalization.CultureInfo.InvariantCulture) / MOVE_FRAMES;
				for (int i = 0; i < MOVE_FRAMES; i++)
				{
					finger.SetPosition(finger.GetPosition() + new Vector2(step, 0));
					Frames(1);
				}
				break;
			case "slide":
				InputListener from = Find(arg);
				held.Remove(arg);
				held[arg2] = finger;
				left.Add((finger, from));
				left.Remove((finger, button));
				from.SlideOut(finger);
				button.SlideIn(finger);
				Frames(1);
				break;
			case "release":
				if (held.Remove(arg, out FingerSession down))
					Lift(down);
				else
					button.ReleaseInside(finger);
				Frames(1);
				break;
			case "key": Input.PressKey(key); Frames(1); Input.ReleaseKey(key); Frames(1); break;
			case "down": Input.PressKey(key); Frames(1); break;
			case "up": Input.ReleaseKey(key); Frames(1); break;
			case "focus": Engine.SendFocus(arg == "on"); Frames(1); break;
			case "screen": return Screen();
			default: return "unknown command " + parts[0];
		}
		return "";
	}

	/// <summary>Lifts the finger off every listener it pressed, those a press was handed on to included, and outside those it slid off.</summary>
	static void Lift(FingerSession pFinger)
	{
		foreach (InputListener listener in pFinger.pressed.ToArray())
			listener.ReleaseInside(pFinger);
		foreach ((FingerSession finger, InputListener listener) slid in left.FindAll(p => p.finger == pFinger))
		{
			left.Remove(slid);
			slid.listener.ReleaseOutside(pFinger);
		}
	}

	/// <summary>The current state, the shown views and, for each, its active texts and the buttons its camera sees.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder("state: " + main.runner.current?.GetType().Name + "\n");
		foreach (View view in UnityEngine.Object.FindObjectsOfType<View>().Where(p => p.state != View.State.HIDING))
		{
			text.Append(view.GetType().Name).Append(" (").Append(view.state).Append(")\n");
			foreach (tk2dTextMesh mesh in view.GetComponentsInChildren<tk2dTextMesh>())
				if (!string.IsNullOrEmpty(mesh.text))
					text.Append("  text ").Append(mesh.name).Append(": ").Append(mesh.text).Append('\n');
			Camera camera = view.GetComponent<Camera>();
			foreach (InputListener button in view.GetComponentsInChildren<InputListener>())
				if (camera == null || camera.WorldToViewportPoint(button.transform.position).x is >= 0f and <= 1f)
					text.Append("  button ").Append(button.name).Append('\n');
		}
		return text.ToString();
	}
}
