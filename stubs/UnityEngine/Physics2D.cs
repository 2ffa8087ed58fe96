// Stand-in for UnityEngine.Physics2D: rays against the enabled BoxCollider2D boxes of active objects; no bodies are simulated.
namespace UnityEngine;
public static class Physics2D
{
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
	{
		var d = direction.normalized;
		var hit = new RaycastHit2D();
		foreach (var c in Object.FindObjectsOfType<BoxCollider2D>())
		{
			if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
			var b = c.bounds;
			Vector2 min = b.min, max = b.max;
			// A box that contains the origin is skipped, whereas Unity by default reports it with
			// a distance of zero.
			if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y) continue;
			float t0 = 0, t1 = distance;
			if (Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) && Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1) && t0 <= t1 && (hit.collider is null || t0 < hit.distance))
				hit = new RaycastHit2D { collider = c, point = origin + d * t0, distance = t0 };
		}
		return hit;
	}
	static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
	{
		if (d == 0) return o >= min && o <= max;
		float a = (min - o) / d, b = (max - o) / d;
		t0 = Mathf.Max(t0, Mathf.Min(a, b));
		t1 = Mathf.Min(t1, Mathf.Max(a, b));
		return true;
	}
}
