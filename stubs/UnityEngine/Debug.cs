// Stand-in for UnityEngine.Debug: log lines go to the console and to the onLog event.
using System;
namespace UnityEngine;
public static class Debug
{
	public static event Action<string> onLog;
	public static void Log(object message) => Write(message?.ToString() ?? "Null");
	public static void LogWarning(object message) => Write("Warning: " + message);
	public static void LogError(object message) => Write("Error: " + message);
	static void Write(string s)
	{
		Console.Out.WriteLine(s);
		onLog?.Invoke(s);
	}
}
