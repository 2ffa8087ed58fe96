// Stand-in for UnityEngine.Collider2D: the base of the 2D colliders that Physics2D checks.
namespace UnityEngine;
public abstract class Collider2D : Behaviour
{
	public bool isTrigger { get; set; }
	public abstract Bounds bounds { get; }
}
