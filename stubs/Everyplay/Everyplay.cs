// Stands in for the Everyplay video recording SDK: recording is not supported on this machine; calls are logged.
using UnityEngine;

public static class Everyplay
{
	public static bool IsRecordingSupported() { return false; }
	public static bool IsPaused() { return false; }
	public static void PauseRecording() { Log("PauseRecording"); }
	public static void ResumeRecording() { Log("ResumeRecording"); }
	public static void StopRecording() { Log("StopRecording"); }
	public static void ShowSharingModal() { Log("ShowSharingModal"); }

	private static void Log(string pCall)
	{
		Debug.Log("Everyplay." + pCall + ": recording not supported on this machine");
	}
}
