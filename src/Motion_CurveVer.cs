/*
 * Moves the player vertically along Ver_Curve. Each frame, the change in the curve's value since
 * the last frame, times 10, becomes the vertical velocity. The motion ends with None_ver once
 * InTime passes the time of the curve's last key.
 */
using UnityEngine;

public class Motion_CurveVer : MotionBase
{
    private float lastacY;
    float actime;
    bool over;
    public Motion_CurveVer() { }

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        CameraMove.instance.Check = true;
        SpeedScript.instance.Force = true;
        over = false;
        // lastacY starts at the curve's value at 0, so the first frame's delta is measured from
        // the start of the curve rather than from zero.
        lastacY = Ver_Curve.Evaluate(0);
        actime = Ver_Curve.keys[Ver_Curve.keys.Length - 1].time;
        player.animator.Jump(2);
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
        // The over flag makes the animator reset fire only once, on the first check after one
        // second.
        if (!over && InTime > 1f)
        {
            over = true;
            player.animator.VerticalOver();
        }
        if (InTime > actime)
        {
            SpeedScript.instance.Force = false;
            return PlayerState.None_ver;
        }
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        if (touch == TouchState.Up)
        {
            return PlayerState.None;
        }
        else if (touch == TouchState.Down)
        {
            return PlayerState.None;
        }
        else
        {
            return PlayerState.None_ver;
        }
    }
}
