/*
 * Default vertical state: pulls down by gravity each frame, never ends by itself, and maps Up to
 * Jump and Down to Roll.
 */
using UnityEngine;

public class Motion_Vertical : MotionBase
{
    public Motion_Vertical() { }

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
    }

    public override void SetMove(ref Vector3 moveV)
    {
        // base.SetMove is not called, so InTime stays 0 in this motion.
        moveV.y -= GameSetting.instance.Gravity * Time.deltaTime;
    }

    public override PlayerState CheckOver()
    {
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        if (touch == TouchState.Up)
        {
            return PlayerState.Jump;
        }
        else if (touch == TouchState.Down)
        {
            return PlayerState.Roll;
        }
        else
        {
            return PlayerState.None_ver;
        }
    }
}
