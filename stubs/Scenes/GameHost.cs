// Stand-in for the Unity player on a device: it loads the first scene, runs frames at 1/60 s and turns
// typed commands into taps, keys and focus changes, and prints what the screen shows.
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
	static readonly Dictionary<string, FingerSession> held = new Dictionary<string, FingerSession>();

	/// <summary>Starts the game from a clean engine, as launching the app does.</summary>
	public static void Boot()
	{
		Engine.Reset();
		held.Clear();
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
		string[] parts = pLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return "";
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		FingerSession finger = new FingerSession(Vector2.zero);
		InputListener button = null;
		if (parts[0] is "tap" or "hold" or "release" && (button = Find(arg)) == null)
			return "no button " + arg;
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
			case "release":
				if (held.Remove(arg, out FingerSession down))
					Lift(down);
				else
					button.ReleaseInside(finger);
				Frames(1);
				break;
			case "key": Input.PressKey(Key(arg)); Frames(1); Input.ReleaseKey(Key(arg)); Frames(1); break;
			case "down": Input.PressKey(Key(arg)); Frames(1); break;
			case "up": Input.ReleaseKey(Key(arg)); Frames(1); break;
			case "focus": Engine.SendFocus(arg == "on"); Frames(1); break;
			case "screen": return Screen();
			default: return "unknown command " + parts[0];
		}
		return "";
	}

	/// <summary>Lifts the finger off every listener it pressed, those a press was handed on to included.</summary>
	static void Lift(FingerSession pFinger)
	{
		foreach (InputListener listener in pFinger.pressed.ToArray())
			listener.ReleaseInside(pFinger);
	}

	static KeyCode Key(string pName)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), pName, true);
	}

	/// <summary>The current state, the shown views and, for each, its active texts and buttons.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder("state: " + main.runner.current?.GetType().Name + "\n");
		foreach (View view in UnityEngine.Object.FindObjectsOfType<View>().Where(p => p.state != View.State.HIDING))
		{
			text.Append(view.GetType().Name).Append(" (").Append(view.state).Append(")\n");
			foreach (tk2dTextMesh mesh in view.GetComponentsInChildren<tk2dTextMesh>())
				if (!string.IsNullOrEmpty(mesh.text))
					text.Append("  text ").Append(mesh.name).Append(": ").Append(mesh.text).Append('\n');
			foreach (InputListener button in view.GetComponentsInChildren<InputListener>())
				text.Append("  button ").Append(button.name).Append('\n');
		}
		return text.ToString();
	}
}
