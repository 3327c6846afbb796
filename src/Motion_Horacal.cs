/*
 * Idle horizontal motion that never ends by itself. It turns Left or Right touches into turn
 * states unless the player is already beyond x ±14 on that side. In that case it shakes the
 * camera, except while flying or changing flight, and stays in None_Hor.
 */
using UnityEngine;

public class Motion_Horacal : MotionBase
{
    public Motion_Horacal() { }

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
    }

    public override PlayerState CheckOver()
    {
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        if (touch == TouchState.Left)
        {
            // Turn goals in Motion_Turn are -15, 0 and 15, so a player on the -15 lane gets a
            // shake instead of another left turn.
            if (player.transform.position.x < -14f)
            {
                if (FightState.instance.fly == true || FightState.instance.flyChange == true)
                {

                }
                else
                {
                    CameraMove.instance.shake();
                }
            }
            else
            {
                return PlayerState.Left;
            }
        }
        else if (touch == TouchState.Right)
        {
            if (player.transform.position.x > 14f)
            {
                if (FightState.instance.fly == true || FightState.instance.flyChange == true)
                {

                }
                else
                {
                    CameraMove.instance.shake();
                }

            }
            else
            {
                return PlayerState.Right;
            }
        }
        return PlayerState.None_Hor;
    }

}
