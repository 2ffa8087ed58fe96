// Stand-in for UnityEngine.Random: pseudo-random integers.
namespace UnityEngine;
public static class Random
{
	static System.Random r = new();
	public static int Range(int min, int max) => min < max ? r.Next(min, max) : min;
}
