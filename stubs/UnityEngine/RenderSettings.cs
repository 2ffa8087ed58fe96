// Stand-in for UnityEngine.RenderSettings: the fog switch, a setting only.
namespace UnityEngine;
public static class RenderSettings
{
	public static bool fog { get; set; }
}
