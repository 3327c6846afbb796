/*
 * Base for player motion states. Open resets InTime and stores the player and callback. SetMove
 * adds frame time. CheckOver and checkInput return the next PlayerState, where None means stay in
 * the current motion.
 */
using UnityEngine;

public class MotionBase
{
    protected PlayerController_Fight player;
	protected float InTime;

    public AnimationCurve Ver_Curve;
    protected CallBack<object> callback;
    /// <summary>
    /// These flags are static, so a flag set by one motion instance is seen by whichever motion
    /// runs next.
    /// </summary>
    protected static bool JumpLater;
    protected static bool RollLater;

    public virtual void Open(PlayerController_Fight player, CallBack<object> overCB=null)
    {
        InTime = 0;
        callback = overCB;
        this.player = player;
    }

    public virtual void SetMove(ref Vector3 moveV)
    {
        InTime += Time.deltaTime;
    }

    public virtual PlayerState CheckOver()
    {
        if(callback!=null)
        {
            callback(null);
        }
        return PlayerState.None;
    }

    public virtual PlayerState checkInput(TouchState touch)
    {
        return PlayerState.None;
    }
}
