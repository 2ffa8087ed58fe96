// Stand-in for UnityEngine.Application: a player on Linux; OpenURL logs the address; network reachability is a setting.
namespace UnityEngine;
public enum RuntimePlatform { LinuxPlayer, PS4 }
public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
public static class Application
{
	public static bool isPlaying => true;
	public static bool isEditor => false;
	public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
}
