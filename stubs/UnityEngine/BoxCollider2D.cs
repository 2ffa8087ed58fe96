// Stand-in for UnityEngine.BoxCollider2D: an axis-aligned box at the object's world position, scaled by its scale.
namespace UnityEngine;
public class BoxCollider2D : Collider2D
{
	public Vector2 size { get; set; } = Vector2.one;
	public Vector2 offset { get; set; }
	public override Bounds bounds
	{
		get
		{
			var s = transform.lossyScale;
			return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
		}
	}
}
