/*
 * Rolls for GameSetting.rolltime seconds while pulling down at twice gravity. Afterwards it rolls
 * again if Down was pressed during the roll, or ends with None_ver. An Up touch cancels the roll
 * into Jump.
 */
using UnityEngine;

public class Motion_Roll : MotionBase
{
    public Motion_Roll() { }

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
		MissionManager.instance.CheckTasks(TaskType.Motion, 1, 2);
        // Cleared on open so a Down touch from an earlier roll does not chain another one.
        RollLater = false;
        player.animator.modelroll();
    }

    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        // With Gravity 20 and a 0.05 s frame, this subtracts 2.
        moveV.y -= GameSetting.instance.Gravity * Time.deltaTime*2f;
    }

    public override PlayerState CheckOver()
    {
        if (InTime > GameSetting.instance.rolltime)
        {
            player.animator.VerticalOver();
            if (RollLater)
            {
                return PlayerState.Roll;
            }
            else
            {
                return PlayerState.None_ver;
            }
        }
        else
        {
            return PlayerState.None;
        }
    }

    public override PlayerState checkInput(TouchState touch)
    {
        if (touch == TouchState.Down)
        {
            RollLater = true;
        }
        else if (touch == TouchState.Up)
        {
            return PlayerState.Jump;
        }

        return PlayerState.None_ver;
    }
}
