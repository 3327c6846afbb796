/*
 * Animation event handlers that set the fight player's run speed to 2 during a high jump and to 0
 * otherwise, or call HorOver.
 */
using UnityEngine;

public class AnimatorCB : MonoBehaviour {

    public void HeadCB()
    {
        if (FightState.instance.JumpHigh)
        {
            PlayerController_Fight.instance.animator.RunSppeed(2);
        }
        else
        {
            PlayerController_Fight.instance.animator.RunSppeed(0);
        }
        print("head");
    }

    public void TurnCB()
    {
        PlayerController_Fight.instance.animator.HorOver();
    }
}
