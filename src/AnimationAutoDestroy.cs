/*
 * Destroys the animated object when the animator leaves this state.
 */
using UnityEngine;

public class AnimationAutoDestroy : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }

}
