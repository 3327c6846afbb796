/*
 * Rises along Ver_Curve, using the per-frame curve delta times 10 as vertical velocity. Hands over
 * to Drop once InTime passes the time of the curve's last key.
 */
using UnityEngine;

public class Motion_Jump : MotionBase
{
    public Motion_Jump() { }

    float lastacY;
    float actime;

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        // Clearing the shared flag here means a jump on landing happens only for Up touches made
        // during this jump or the drop that follows.
        JumpLater = false;
		MissionManager.instance.CheckTasks(TaskType.Motion, 1, 1);
        FightState.instance.JunpBegainHigh = player.transform.position.y;
        lastacY = Ver_Curve.Evaluate(0);
        actime = Ver_Curve.keys[Ver_Curve.keys.Length-1].time;
        player.animator.Jump(0);
    }

    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        var c = Ver_Curve.Evaluate(InTime);
        moveV.y = ((c-lastacY)*10f);
        lastacY = c;
    }

    public override PlayerState CheckOver()
    {
        if(InTime > actime)
        {
            return PlayerState.Drop;
        }
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        if (touch == TouchState.Up)
        {
            JumpLater = true;
        }
        else if (touch == TouchState.Down)
        {
            return PlayerState.Roll;
        }
        return PlayerState.None_ver;
    }
}
