// Stand-in for UnityEngine.Renderer: drawing state only, nothing is drawn.
namespace UnityEngine;
public class Renderer : Component
{
	public bool enabled { get; set; } = true;
}
