// Stand-in for UnityEngine.Vector2: the 2D vector math the scripts use.
namespace UnityEngine;
public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new(0, 0);
	public static Vector2 one => new(1, 1);
	public static Vector2 up => new(0, 1);
	public static Vector2 down => new(0, -1);
	public static Vector2 left => new(-1, 0);
	public static Vector2 right => new(1, 0);
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => a * d;
	public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
	{
		var d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
	}
	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
	public static float Dot(Vector2 lhs, Vector2 rhs) => lhs.x * rhs.x + lhs.y * rhs.y;
	public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
	public override int GetHashCode() => (x, y).GetHashCode();
	public override string ToString() => $"({x:F2}, {y:F2})";
}
