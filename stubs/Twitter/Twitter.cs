// Stands in for the Twitter SDK: a local sign-in and a local timeline of the posted texts, kept in PlayerPrefs.
using System;
using UnityEngine;

public static class Twitter
{
	private const string USER = "Twitter_user";
	private const string TIMELINE = "Twitter_timeline";
	private const char SEPARATOR = '\u001e';

	public static bool IsLoggedIn()
	{
		return PlayerPrefs.HasKey(USER);
	}

	public static void LogIn(Action pOnSuccess, Action pOnFail)
	{
		PlayerPrefs.SetString(USER, "player");
		pOnSuccess();
	}

	public static void LogOut()
	{
		PlayerPrefs.DeleteKey(USER);
	}

	public static void Post(string pText, Action<object> pOnSuccess, Action pOnFail)
	{
		if (!IsLoggedIn())
		{
			pOnFail();
			return;
		}
		PlayerPrefs.SetString(TIMELINE, PlayerPrefs.HasKey(TIMELINE) ? PlayerPrefs.GetString(TIMELINE) + SEPARATOR + pText : pText);
		pOnSuccess(pText);
	}

	public static void UserTimeline(Action<string[]> pOnSuccess, Action pOnFail)
	{
		if (!IsLoggedIn())
			pOnFail();
		else
			pOnSuccess(PlayerPrefs.HasKey(TIMELINE) ? PlayerPrefs.GetString(TIMELINE).Split(SEPARATOR) : new string[0]);
	}
}
