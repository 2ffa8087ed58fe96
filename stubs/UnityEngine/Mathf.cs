// Stand-in for UnityEngine.Mathf: the float math helpers the scripts use, with Unity's formulas.
using System;
namespace UnityEngine;
public static class Mathf
{
	public const float PI = MathF.PI;
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
	internal static float Sqrt(float f) => MathF.Sqrt(f);
	public static float Abs(float f) => Math.Abs(f);
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
	public static int RoundToInt(float f) => (int)MathF.Round(f);
	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	public static float Clamp01(float value) => Clamp(value, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0;
	public static float MoveTowards(float current, float target, float maxDelta) => Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
	{
		float dt = Time.deltaTime, omega = 2 / Max(0.0001f, smoothTime), x = omega * dt;
		float exp = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x), change = current - target;
		float temp = (currentVelocity + omega * change) * dt;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		if (target - current > 0 == output > target)
		{
			output = target;
			currentVelocity = 0;
		}
		return output;
	}
}
