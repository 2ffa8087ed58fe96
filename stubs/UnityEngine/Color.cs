// Stand-in for UnityEngine.Color: an RGBA colour.
namespace UnityEngine;
public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white => new(1, 1, 1);
	public static Color black => new(0, 0, 0);
	public static Color clear => new(0, 0, 0, 0);
	public static Color Lerp(Color a, Color b, float t)
	{
		t = Mathf.Clamp01(t);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
	public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}
