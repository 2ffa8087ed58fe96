// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off; no engine runs here.
namespace UnityEngine;
public class Behaviour : Component
{
	bool en = true;
	public bool enabled
	{
		get => en;
		set
		{
			if (en == value) return;
			en = value;
			if (this is MonoBehaviour m) Engine.Refresh(m);
		}
	}
	public bool isActiveAndEnabled => en && gameObject.activeInHierarchy;
}
