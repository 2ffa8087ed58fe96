/*
 * Relays an animator state's entry to a parameterless callback assigned from other code.
 */
using System;

using UnityEngine;

public class OnAnimatorStateCallback : StateMachineBehaviour {
	public Action onStateEnter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Does nothing while no callback is assigned.
        if(onStateEnter != null) {
            onStateEnter.Invoke();
        }
    }
}
