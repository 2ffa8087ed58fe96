// Stand-in for UnityEngine.RaycastHit2D: what Physics2D.Raycast hit (true when something was hit).
namespace UnityEngine;
public struct RaycastHit2D
{
	public Collider2D collider { get; internal set; }
	public Vector2 point { get; internal set; }
	public float distance { get; internal set; }
	public Transform transform => collider?.transform;
}
