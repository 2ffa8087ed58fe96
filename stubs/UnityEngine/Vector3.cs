// Stand-in for UnityEngine.Vector3: the 3D vector math the scripts use.
namespace UnityEngine;
public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) : this(x, y, 0) { }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 left => new(-1, 0, 0);
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	internal static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	internal static Vector3 Inverse(Vector3 a) => new(1 / a.x, 1 / a.y, 1 / a.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) => new(
		Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
		Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
		Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));
}
