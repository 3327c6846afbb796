/*
 * Holds inspector-tuned movement, jump, fly and track values behind a static instance that Awake
 * sets and OnDestroy clears. PresetPosition is a shared static point that GameItem moves some hit
 * obstacles to.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour
{
    public static GameSetting instance;
    static public Vector3 PresetPosition = new Vector3(0, 10000, 0);
    public int floorLeght;//路面长度
    public int turnSpeed;//转向速度
    public int turnUpSpeed;//转向速度加成
    public int ItemTurnSpeed;//转向子物件速度
    public int JumpSpeed;//跳跃速度
    public int FlyUpSpeed;//跳跃速度
    public int Gravity;//重力
    public int Mi = 5;
    public int leftPosition;
    public int leftBlockPosition;
    public float rolltime;
    [HideInInspector]
    int FloorPosition;
    [HideInInspector]
    public float TurnLimitTime;

    public float flySpeedUp;
    public int StarSpeed;
    public float jumpStay;
    public float TouchLimit;
    public float DoubleClick;
    public float jumpOneHigh;
    public float jumpTwoHigh;
    public float jumpHighHigh;
    public float flyHigh;

    public float JumpUpAcc;
    public float JumpDownAcc;
    public float DropAcc;

    public float JumpOneSpeed;//初速度
    public float JumpOneAcc;//上升最后加速度
    public float JumpHighSpeed;
    public float JumpHightAcc;
    public float JumpTwoSpped;
    public float JumpTwoAcc;
    public int CreateRulePreset = 2;
    public int ruletest;

    void Awake()
    {
        instance = this;
        // Half of leftPosition divided by turnSpeed, computed once in Awake, so later inspector
        // edits don't change it. For example, 300 and 1000 give 0.15. A zero turnSpeed gives
        // infinity or NaN rather than an exception.
        TurnLimitTime = leftPosition / (float)turnSpeed / 2f;
    }
    void OnDestroy()
    {
        instance = null;
    }
}
