using System;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded ads: RewardSequence waits for an ad, shows it and hands its result on; step it frame by frame.
/// </summary>
public static class SWMDAds
{
	public static IEnumerable RewardSequence(Action<ShowResult> pOnEnd)
	{
		while(!Advertisement.IsReady())
			yield return null;
		ShowResult? result = null;
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = p => result = p });
		while(result == null)
			yield return null;
		pOnEnd(result.Value);
	}
}
