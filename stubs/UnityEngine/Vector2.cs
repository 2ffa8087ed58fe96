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
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => a * d;
	public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}
