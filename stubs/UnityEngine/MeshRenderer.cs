// Stand-in for UnityEngine.MeshRenderer: a Renderer of a mesh; nothing is drawn.
namespace UnityEngine;
public class MeshRenderer : Renderer { }
