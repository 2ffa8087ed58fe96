// Stand-in for UnityEngine.StateMachineBehaviour: a script attached to an animator state.
namespace UnityEngine;
public class StateMachineBehaviour : ScriptableObject
{
	public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}
