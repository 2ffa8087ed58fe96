// Stand-in for UnityEngine.Keyframe: a key of an AnimationCurve, its value and tangents at a time.
namespace UnityEngine;
public struct Keyframe
{
	public float time, value, inTangent, outTangent;
	public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
}
