// Stand-in for UnityEngine.AnimationCurve: a Hermite curve through keys, clamped outside them.
namespace UnityEngine;
public class AnimationCurve
{
	public Keyframe[] keys;
	public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
	{
		// Equal start and end times give a non-finite slope here; Unity then returns one key at
		// the start.
		float s = (valueEnd - valueStart) / (timeEnd - timeStart);
		return new AnimationCurve(new Keyframe(timeStart, valueStart) { outTangent = s, inTangent = s }, new Keyframe(timeEnd, valueEnd) { outTangent = s, inTangent = s });
	}
	public float Evaluate(float time)
	{
		if (keys.Length == 0) return 0;
		if (time <= keys[0].time) return keys[0].value;
		for (int i = 1; i < keys.Length; i++)
			if (time <= keys[i].time)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				float d = b.time - a.time, s = (time - a.time) / d, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * d * a.outTangent + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * d * b.inTangent;
			}
		return keys[^1].value;
	}
}
