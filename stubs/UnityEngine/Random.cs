// Stand-in for UnityEngine.Random: pseudo-random numbers, seedable with InitState.
namespace UnityEngine;
public static class Random
{
	static System.Random r = new();
	public static void InitState(int seed) => r = new System.Random(seed);
	public static int Range(int min, int max) => min < max ? r.Next(min, max) : min;
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
	public static float value => (float)r.NextDouble();
}
