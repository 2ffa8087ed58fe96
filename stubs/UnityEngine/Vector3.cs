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
	public static Vector3 down => new(0, -1, 0);
	public static Vector3 left => new(-1, 0, 0);
	public static Vector3 right => new(1, 0, 0);
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	internal static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	internal static Vector3 Inverse(Vector3 a) => new(1 / a.x, 1 / a.y, 1 / a.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
	{
		var d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
	}
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 lhs, Vector3 rhs) => lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) => new(
		Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
		Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
		Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));
	public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
	public override int GetHashCode() => (x, y, z).GetHashCode();
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}
