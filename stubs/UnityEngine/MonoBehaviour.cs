// Stand-in for UnityEngine.MonoBehaviour: a script whose messages (Awake, Start, Update...) the Engine stand-in finds by name.
namespace UnityEngine;
public class MonoBehaviour : Behaviour
{
	internal bool awoken, on, started;
}
