// Stand-in for Unity Ads' ShowOptions: the callback that gets the result of a shown ad.
using System;
namespace UnityEngine.Advertisements;
public class ShowOptions
{
	public Action<ShowResult> resultCallback { get; set; }
}
