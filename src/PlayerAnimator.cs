/*
 * Wraps a Unity Animator for the player. Init must run first; it stores the Animator and caches
 * parameter hashes. The other methods set the state integer, floats, triggers and layer weights,
 * and the motion classes call them at each state change. The state parameter takes ActionState
 * values cast to int.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    Animator animator;

    /// <summary>
    /// Hashes come from Animator.StringToHash and are filled in Init. jumpValue and jumpvalue are
    /// separate parameters because the names differ in case.
    /// </summary>
    int state, vertical, right, left, run, idle, roll, block, deadValue, jumpValue, jiesuan,jumpvalue,rollvalue;
    /// <summary>
    /// Declaration order sets the integers: Normal is 0, Run 1, Roll 4, Jump 5, Fly 8 and Walk 14.
    /// </summary>
    public enum ActionState : int { Normal, Run, TurnLeft, TurnRight, Roll, Jump, JumpHigh, JumpTwo, Fly, FlyLeft, FlyRight, Drop, Dead, Win, Walk, JumoItem };

    private System.Random random = new System.Random();

    public void Init(Animator at)
    {
        animator = at;
        // The guard leaves Animators with three or fewer layers alone.
        if (animator.layerCount > 3)
        {
            animator.SetLayerWeight(3, 0);
        }
        state = Animator.StringToHash("state");
        vertical = Animator.StringToHash("vertical");
        right = Animator.StringToHash("right");
        left = Animator.StringToHash("left");
        run = Animator.StringToHash("run");
        idle = Animator.StringToHash("idle");
        roll = Animator.StringToHash("roll");
        block = Animator.StringToHash("block");
        deadValue = Animator.StringToHash("deadValue");
        jumpValue = Animator.StringToHash("jumpValue");
        jiesuan = Animator.StringToHash("jiesuan");
        jumpvalue = Animator.StringToHash("jumpvalue");
        rollvalue = Animator.StringToHash("rollvalue");
    }
    public void Setidle(float index)
    {
        animator.SetFloat(idle, index);
    }
    public void hidelater(int layer)
    {
        animator.SetLayerWeight(layer, 0);
    }
    public void SetState(int value)
    {
        animator.SetInteger(state, value);
    }
    public void Fly()
    {
        animator.SetInteger(state, (int)ActionState.Fly);
        animator.SetFloat(vertical, 1);
    }
    public void FlyDown()
    {
        animator.SetFloat(vertical, 0);
    }
    public void VerticalOver()
    {
        // Ending any vertical move returns to running.
        animator.SetInteger(state, (int)ActionState.Run);
    }
    public void SetHorizontal(float value)
    {
        // Layer 2 weight follows the vertical state: full in None_ver, off while flying, and half
        // in any other vertical state.
        if (FightState.instance.state_ver == PlayerState.None_ver)
        {
            animator.SetLayerWeight(2, 1);
        }
        else if (FightState.instance.state_ver == PlayerState.Fly)
        {
            animator.SetLayerWeight(2, 0);
        }
        else
        {
            animator.SetLayerWeight(2, 0.5f);
        }
        // Only exactly 1 fires right; any other value, such as -1, fires left.
        if (value == 1)
        {
            animator.SetTrigger(right);
        }
        else
        {
            animator.SetTrigger(left);
        }
    }
    /// <summary>
    /// Undoes the layer 2 weight set by SetHorizontal.
    /// </summary>
    public void HorOver()
    {
        animator.SetLayerWeight(2, 0);
    }
    public void RunSppeed(float value)
    {
        animator.SetFloat(run, value);
    }
    public void Dead(float value)
    {
    }
    public void Jump(int value)
    {
        animator.SetFloat(jumpvalue, value);
        animator.SetInteger(state, (int)ActionState.Jump);
    }
    public void modelroll()
    {

         animator.SetTrigger(roll);
        // Next(0, 2) yields 0 or 1, so rollvalue is picked at random from those two.
        animator.SetFloat(rollvalue, random.Next(0, 2));
        SetState((int)ActionState.Roll);
    }
    public void get()
    {

    }
    public void Walk()
    {
        animator.SetInteger(state, (int)ActionState.Walk);
    }

    /// <summary>
    /// Sets idle to 6 and fires the dead trigger by name rather than by a cached hash.
    /// </summary>
    public void Dead()
    {
        animator.SetFloat(idle, 6);
        animator.SetTrigger("dead");
    }
    public void HoldItem(int value)
    {
    }


    public void HitBegain()
    {
        animator.SetTrigger("dead");
    }
}
