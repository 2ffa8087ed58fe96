// Stand-in for UnityEngine.Time: the clock that Engine.Frame advances by the step the host gives.
namespace UnityEngine;
public static class Time
{
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
}
