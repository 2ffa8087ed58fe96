// Stand-in for UnityEngine.Renderer and its mesh and sprite kinds: drawing state only, nothing is drawn.
namespace UnityEngine;
public class Renderer : Component
{
	public bool enabled { get; set; } = true;
}
public class MeshRenderer : Renderer { }
public class SpriteRenderer : Renderer
{
	public Color color { get; set; } = Color.white;
}
