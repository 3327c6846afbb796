/*
 * Falls with a speed that grows by DropAcc each second until the controller is grounded. It then
 * returns Jump if an Up touch was stored in JumpLater, otherwise None_ver. A Down touch interrupts
 * the fall and goes straight to Roll.
 */
using UnityEngine;

public class Motion_Drop : MotionBase
{
    public Motion_Drop() { }

    float DropSpeed;
    float DropTime;
    float DropAcc;

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        DropTime = 0;
        DropAcc = GameSetting.instance.DropAcc;
        DropSpeed = 0;
        player.animator.VerticalOver();
    }
    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        // Speed is applied before it grows. With DropAcc 10 and 0.1 s frames, the first frame
        // moves 0 and leaves speed at 1, and the second moves 0.1.
        moveV.y -= DropSpeed * Time.deltaTime;
        DropSpeed += DropAcc * Time.deltaTime;
    }

    public override PlayerState CheckOver()
    {
        if (player.controller.isGrounded)
        {
            CameraMove.instance.Check = false;
            player.animator.VerticalOver();
            if (JumpLater)
            {
                return PlayerState.Jump;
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
