/*
 * Feeds the horizontal input axis into the animator's "Horizontal" parameter, holding it at zero
 * while the owning player's bulletExists flag is set.
 */
using UnityEngine;
using CnControls;

public class GetAxis : StateMachineBehaviour
{
    FireShell player;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looked up on each state entry; OnStateUpdate relies on it.
        player = animator.GetComponentInParent<FireShell>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!(player.bulletExists)) { 
            animator.SetFloat("Horizontal", CnInputManager.GetAxis("Horizontal"));
        } else
        {
            animator.SetFloat("Horizontal", 0);
        }
    }
}
