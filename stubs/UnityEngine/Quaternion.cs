// Stand-in for UnityEngine.Quaternion: rotations, with Unity's Euler order (z, then x, then y) in degrees.
namespace UnityEngine;
public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new(0, 0, 0, 1);
	public static Quaternion Euler(float x, float y, float z)
	{
		float h = Mathf.PI / 360;
		return new Quaternion(0, Mathf.Sin(y * h), 0, Mathf.Cos(y * h)) * new Quaternion(Mathf.Sin(x * h), 0, 0, Mathf.Cos(x * h)) * new Quaternion(0, 0, Mathf.Sin(z * h), Mathf.Cos(z * h));
	}
	internal static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}
