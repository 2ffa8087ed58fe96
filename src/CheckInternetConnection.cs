/*
 * Reports only the platform's reachability state and sends no request.
 */
using UnityEngine;

public static class CheckInternetConnection
{
	public static bool HasAccessToInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
