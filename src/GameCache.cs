/*
 * Holds the player's session state in static fields and applies reward grants to it. AddItem sorts
 * a reward by its Tool.GetCode category, updates user currencies or the owned wing and item
 * collections, and saves each change through LocalServer right away. CheckGet reports the same
 * kind of reward to the SDK. RefreshInstrumentsChild totals the bonuses of owned instruments.
 */
using System.Collections.Generic;
using System.Text;

public class GameCache
{
    public static bool SDK = false;
    public static User user;
    public static User Fight_Friend;
    public static User[] PVP_Users;
    public static string accountId;
    /// <summary>
    /// 背景音乐开关
    /// </summary>
    public static bool MusicOn = true;
    /// <summary>
    /// 音效开关
    /// </summary>
    public static bool FXOn = true;
    /// <summary>
    /// 角色其他属性
    /// </summary>
    public static Dictionary<int, Role> roles = new Dictionary<int, Role>();
    /// <summary>
    /// 装配的翅膀
    /// </summary>
    public static List<int> suitWing = new List<int>();
    /// <summary>
    /// 一次性特价id
    /// </summary>
    public static List<int> onceBuy = new List<int>();
    /// <summary>
    /// 道具
    /// </summary>
    public static Dictionary<int, UserItem> items = new Dictionary<int, UserItem>();
    /// <summary>
    /// 领取过的在线奖励
    /// </summary>
    public static List<int> giftreward = new List<int>();
    /// <summary>
    /// 好友
    /// </summary>
    public static Dictionary<int, User> friends = new Dictionary<int, User>();
    /// <summary>
    /// 送心
    /// </summary>
    public static List<int> send = new List<int>();
    /// <summary>
    ///任务(除签到任务)
    /// </summary>
    public static Dictionary<int, UserMission> missions = new Dictionary<int, UserMission>();
    public static int PayId;
    /// <summary>
    /// 1进行无尽 2 pk
    /// </summary>
    public static int FightType=1;

    public static Instruments instruments;
    public static HashSet<int> leadIds = new HashSet<int>();

    #region Ext
    /// <summary>
    /// Stays -1 until a value is assigned.
    /// </summary>
    private static int openID = -1;
    public static int OpenID
    {
        get { return openID; }
        set { openID = value; }
    }
    /// <summary>
    /// Shared buffer for building comma lists; each use resets Length to 0 before appending.
    /// </summary>
    static StringBuilder sb = new StringBuilder();
    public static void AddItem(RewardDTO model, bool checkMission = true, int getWay = -1)
    {
        if (model == null)
            return;
        // Only the category comes from Tool.GetCode; counts and stored ids use the full
        // model.code.
        switch ((ItemCode)Tool.GetCode(model.code))
        {
            case ItemCode.Double:
                // Sets the flag to 1 regardless of model.count.
                user.doubleGold = 1;
                LocalServer.Instance.SetModel("User", user);
                break;
            case ItemCode.Candy:
                user.Candy += model.count;
                LocalServer.Instance.SetModel("User", user);
                break;
            case ItemCode.Note:
                user.Note += model.count;
                LocalServer.Instance.SetModel("User", user);
                break;
            case ItemCode.Tarvern:
                user.LotteryCount += model.count;
                LocalServer.Instance.SetModel("User", user);
                break;
            case ItemCode.Swing://翅膀
                // Each code is stored only once. The whole list is then saved as comma-joined
                // text, so [101, 102] becomes "101,102".
                if (!suitWing.Contains(model.code))
                {
                    suitWing.Add(model.code);
                    sb.Length = 0;
                    for (int i = 0; i < suitWing.Count; i++)
                    {
                        sb.Append(suitWing[i]);
                        if (i < suitWing.Count - 1)
                            sb.Append(",");
                    }
                    LocalServer.Instance.SetString("suitWing", sb.ToString());
                }
                break;
            // wudi codes go into the same suitWing list and the same saved key as wings.
            case ItemCode.wudi:
                if (!suitWing.Contains(model.code))
                {
                    suitWing.Add(model.code);
                    sb.Length = 0;
                    for (int i = 0; i < suitWing.Count; i++)
                    {
                        sb.Append(suitWing[i]);
                        if (i < suitWing.Count - 1)
                            sb.Append(",");
                    }
                    LocalServer.Instance.SetString("suitWing", sb.ToString());
                }
                break;
            default:
                // An existing item only gains count. The "Items" key list is rewritten only when a
                // new id appears, while the item record "Item_<code>" is saved in both cases.
                if (items.ContainsKey(model.code))
                    items[model.code].Count += model.count;
                else
                {
                    UserItem item = new UserItem();
                    item.itemId = model.code;
                    item.Count = model.count;
                    items.Add(model.code, item);
                    sb.Length = 0;
                    int c = 0;
                    // c counts the keys already written so that no comma follows the last one.
                    foreach (int v in items.Keys)
                    {
                        sb.Append(v);
                        c++;
                        if (c < items.Count)
                            sb.Append(",");
                    }
                    LocalServer.Instance.SetString("Items", sb.ToString());
                }
                LocalServer.Instance.SetModel("Item_" + model.code, items[model.code]);
                break;
        }
    }

    /// <summary>
    /// Only Candy, Note and Item codes with an entry in GameData.item are reported; other
    /// categories send nothing.
    /// </summary>
    public static void CheckGet(RewardDTO model, string source)
    {
        switch ((ItemCode)Tool.GetCode(model.code))
        {
            case ItemCode.Candy:
                SDKUnityCore.DP_GetCurrency(source, "蘑菇", model.count);
                break;
            case ItemCode.Note:
                SDKUnityCore.DP_GetCurrency(source, "金币", model.count);
                break;
            case ItemCode.Item:
                if (GameData.item.ContainsKey(model.code))
                    SDKUnityCore.DP_GetItem(source, GameData.item[model.code].name, model.count);
                break;
            case ItemCode.Swing:
                break;
        }
    }

    #endregion func
    #region 乐器//
    /// <summary>
    /// Adds to the values passed in rather than resetting them. Each owned music item counts once,
    /// whatever its Count. Type 1 adds zynumber / 100 with integer division to jifen, so 250 adds
    /// 2; other types add zynumber to run.
    /// </summary>
    public static void RefreshInstrumentsChild(ref int jifen, ref int run)
    {
        foreach (var item in items.Values)
        {
            if ((ItemCode)Tool.GetCode(item.itemId) == ItemCode.music)
            {
                // Leaves the static instruments field set to the last entry looked up.
                GameData.musicMap.TryGetValue(item.itemId, out instruments);
                if (!items.ContainsKey(item.itemId))
                {
                    return;
                }
                if (instruments.type == 1)
                {
                    jifen = jifen + instruments.zynumber / 100;
                }
                else
                {
                    run = run + instruments.zynumber;
                }



            }
        }
    }
    #endregion
}
