/*
 * Left and right lane changes, written as mirror images of each other. Open picks a goal x from
 * the start position: the middle lane 0 when starting on the outer lane, otherwise the outer lane
 * at ±15. If player.isleftBlock turns true while moving out, the motion reverses toward the lane
 * it came from. CheckOver snaps x onto Goal and returns None_Hor once it passes. While SpeedScript
 * reports flight, SetMove only drifts sideways at a third of turnSpeed until Goal is passed.
 */
using UnityEngine;

public class Motion_TurnLeft : MotionBase
{
    public Motion_TurnLeft() { }
    float Goal;
    /// <summary>
    /// Types 1 and 3 move left toward Goal; 1 starts right of x 10. Types 2 and 4 move back right
    /// after a block.
    /// </summary>
    int type;
    bool Ymove;
    bool fly;
    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        // Flight is sampled once at open and kept for the whole turn.
        fly = SpeedScript.instance.Fly;
        player.isleftBlock = false;
        Fight_SoundManger.instance.SubFx("70030");
		MissionManager.instance.CheckTasks(TaskType.Motion, 1, 3);
        player.animator.SetHorizontal(-1f);
        // Example: starting at x 15 gives type 1 with goal 0; starting at x 0 gives type 3 with
        // goal -15.
        if (player.transform.position.x > 10)
        {
            type = 1;
            Goal = 0;
        }
        else
        {
            type = 3;
            Goal = -15;
        }
        // Only a turn that starts on the ground gets the vertical lift in SetMove.
        if (player.controller.isGrounded)
        {
            Ymove = true;
        }
        else
        {
            Ymove = false;
        }
    }
    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        if (fly)
        {
            moveV.x -= GameSetting.instance.turnSpeed / 3 * Time.deltaTime;
            return;
        }
        // A block while heading from 15 to 0 sends the player back to 15. A block while heading
        // out to -15 sends the player back to 0.
        if (type == 1)
        {
            if (player.isleftBlock)
            {
                type = 2;
                Goal = 15;
                player.isleftBlock = false;
            }
        }
        else if (type == 3)
        {
            if (player.isleftBlock)
            {
                type = 4;
                Goal = 0;
                player.isleftBlock = false;
            }
        }
        if (type == 1 || type == 3)
        {
            moveV.x -= GameSetting.instance.turnSpeed * Time.deltaTime;
            if (Ymove)
            {
                // Lift is Gravity plus turnUpSpeed before TurnLimitTime and Gravity minus
                // turnUpSpeed after, each scaled by frame time.
                moveV.y += GameSetting.instance.Gravity * Time.deltaTime;

                if (InTime < GameSetting.instance.TurnLimitTime)
                {
                    moveV.y += GameSetting.instance.turnUpSpeed * Time.deltaTime;
                }
                else
                {
                    moveV.y -= GameSetting.instance.turnUpSpeed * Time.deltaTime;
                }
            }
        }
        else
        {
            // Reversed phases move at full turnSpeed with no vertical change.
            moveV.x += GameSetting.instance.turnSpeed * Time.deltaTime;
        }
    }

    public override PlayerState CheckOver()
    {
        if (type == 1 || type == 3)
        {
            // Passing Goal ends the turn with x snapped onto Goal, so lanes stay at exact
            // positions even when a frame overshoots.
            if (player.transform.position.x < Goal)
            {
                player.transform.position = new Vector3(Goal, player.transform.position.y, player.transform.position.z);
                return PlayerState.None_Hor;
            }
        }
        else if (type == 2 || type == 4)
        {
            // Reversed turns move right, so the test becomes greater-than.
            if (player.transform.position.x > Goal)
            {
                player.transform.position = new Vector3(Goal, player.transform.position.y, player.transform.position.z);
                return PlayerState.None_Hor;
            }
        }
        return PlayerState.None;
    }

    /// <summary>
    /// Touches are ignored for the whole turn.
    /// </summary>
    public override PlayerState checkInput(TouchState touch)
    {
        return PlayerState.None_Hor;
    }
}
/// <summary>
/// Mirror of Motion_TurnLeft: starting left of x -10 it heads to 0, otherwise to 15. A block
/// reverses toward -15 or 0.
/// </summary>
public class Motion_TurnRight : MotionBase
{
    public Motion_TurnRight() { }
    float Goal;
    int type;
    bool fly;
    bool Ymove;
    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        fly = SpeedScript.instance.Fly;
        player.isleftBlock = false;
        Fight_SoundManger.instance.SubFx("70030");
		MissionManager.instance.CheckTasks(TaskType.Motion, 1, 4);
        player.animator.SetHorizontal(1);
        if (player.transform.position.x < -10)
        {
            type = 1;
            Goal = 0;
        }
        else
        {
            type = 3;
            Goal = 15;
        }
        if (player.controller.isGrounded)
        {
            Ymove = true;
        }
        else
        {
            Ymove = false;
        }
    }


    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        if (fly)
        {
            moveV.x += GameSetting.instance.turnSpeed / 3 * Time.deltaTime;
            return;
        }
        if (type == 1)
        {
            if (player.isleftBlock)
            {
                // Blocked on the way from the -15 lane to 0, the player returns to -15.
                type = 2;
                Goal = -15;
                player.isleftBlock = false;
            }
        }
        else if (type == 3)
        {
            if (player.isleftBlock)
            {
                type = 4;
                Goal = 0;
                player.isleftBlock = false;
            }
        }
        if (type == 1 || type == 3)
        {
            moveV.x += GameSetting.instance.turnSpeed * Time.deltaTime;
            if (Ymove)
            {
                moveV.y += GameSetting.instance.Gravity * Time.deltaTime;

                if (InTime < GameSetting.instance.TurnLimitTime)
                {
                    moveV.y += GameSetting.instance.turnUpSpeed * Time.deltaTime;
                }
                else
                {
                    moveV.y -= GameSetting.instance.turnUpSpeed * Time.deltaTime;
                }
            }
        }
        else
        {
            moveV.x -= GameSetting.instance.turnSpeed * Time.deltaTime;
        }
    }

    public override PlayerState CheckOver()
    {
        if (type == 1 || type == 3)
        {
            if (player.transform.position.x > Goal)
            {
                player.transform.position = new Vector3(Goal, player.transform.position.y, player.transform.position.z);
                return PlayerState.None_Hor;
            }
        }
        else if (type == 2 || type == 4)
        {
            if (player.transform.position.x < Goal)
            {
                player.transform.position = new Vector3(Goal, player.transform.position.y, player.transform.position.z);
                return PlayerState.None_Hor;
            }
        }
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        return PlayerState.None_Hor;
    }
}
