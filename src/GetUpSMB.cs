/*
 * Ends the get-up state once its animation has fully played, by calling
 * playerAnimation.Share.stopGetUp.
 */
using UnityEngine;

public class GetUpSMB : StateMachineBehaviour {


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 0.9999f)
        {
            playerAnimation.Share.stopGetUp();
        }
    }
}
