/*
 * When the animator leaves the state this behaviour is attached to, it sets the fight player's run
 * speed to 2 during a high jump and to 0 otherwise.
 */
using UnityEngine;

public class AnimatorHead : StateMachineBehaviour
{

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FightState.instance.JumpHigh)
        {
            PlayerController_Fight.instance.animator.RunSppeed(2);
        }
        else
        {
            PlayerController_Fight.instance.animator.RunSppeed(0);
        }
    }
}
