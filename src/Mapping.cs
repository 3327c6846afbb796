/*
 * Request path names that callers pass as the path argument of Post, and from there to NetIO.Post.
 * Each is a static readonly string, so callers refer to the field rather than the text. A field
 * name does not always match its value: ACCOUNT sends "fightOver", APPLY_FRIEND sends
 * "getAddFriend" and Get_Time sends "serverTime".
 */
using UnityEngine;
public class Mapping
{
    /// <summary>
    /// Used by TimeTick.SaveToServer. A state 0 reply carries the user's new numeric id.
    /// </summary>
    public static readonly string LOGIN = "login";
    public static readonly string CREATE = "create";
    public static readonly string BUY_SUIT_WING = "buySuitWing";
    public static readonly string BUY_ITEM = "buyItem";
    public static readonly string LOTTERY = "lottery";
    public static readonly string ACCOUNT = "fightOver";
    public static readonly string ACCOUNT2 = "fightOver2";
    public static readonly string USE_ITEM = "spendItem";
    public static readonly string sendFriend = "sendFriend";
    public static readonly string getSendedList = "getSendedList";
    public static readonly string getPresent = "getPresent";
    /// <summary>
    /// MainScene polls this every 60 seconds. The reply holds the applys, rewards and messages
    /// arrays.
    /// </summary>
    public static readonly string getFriendMessage = "getFriendMessage";
    public static readonly string deleteFriend = "deleteFriend";
    public static readonly string getGift = "getGift";
    public static readonly string worldRank = "worldRank";
    public static readonly string friendRank = "friendRank";
    public static readonly string addFriend = "addFriend";
    public static readonly string agreeFriend = "agreeFriend";
    public static readonly string subMission = "subMission";
    public static readonly string sign = "sign";
    public static readonly string composeMusic = "composeMusic";
    public static readonly string buyMusciClip = "buyMusciClip";
    public static readonly string testt = "testt";
    public static readonly string Get_Time = "serverTime";
    public static readonly string SELECT_ROLE = "selectRole";
    public static readonly string RECOMMEND = "recommend";


    public static readonly string APPLY_FRIEND = "getAddFriend";
    public static readonly string DISAGREE = "disagree";
    public static readonly string Get_Funi = "roomInfo";
    public static readonly string Set_Funi = "roomSave";
    public static readonly string Buy_Funi = "buyFurn";
    public static readonly string BUY_ROLE = "buyRole";
    public static readonly string RENAME = "reName";

    /// <summary>
    /// Both fight paths here differ from their field names: "fightStepReward" and "fightRevice".
    /// </summary>
    public static readonly string GetRoadReward = "fightStepReward";
    public static readonly string Resurgence = "fightRevice";

    public static readonly string Room_Comp = "compose";

    public static readonly string IOS_PAY = "iospay";
    public static readonly string FIRST_PAY = "firstPay";

    public static readonly string pvpCost = "pvpCost";
    public static readonly string pvpFights = "pvpFights";
    public static readonly string rankReward = "rankReward";
    public static readonly string getAllMission = "getAllMission";
    public static readonly string sendMission = "sendMission";
    public static readonly string sendAllMission = string.Empty;
    public static readonly string UCLogin = "ucLogin";
    public static readonly string UCPay = "UCPay";
    public static readonly string guindChange = "guindChange";
    public static readonly string sendFriendMessage = "sendFriendMessage";

}
