// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here; an ad is ready while the network is reachable and a shown ad finishes at once.
namespace UnityEngine.Advertisements;
public enum ShowResult { Finished }
public static class Advertisement
{
	public static bool IsReady() => Application.internetReachability != NetworkReachability.NotReachable;
	public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(ShowResult.Finished);
}
