/*
 * Holds the game's static configuration tables, helpers that read them, and the plain record
 * classes the tables contain. GetXml loads an XML TextAsset from Resources and deserializes it
 * with XmlProcess. Two events let listeners refresh on currency or outfit changes, raised through
 * MoneyRefresh and RoleChange. Several record classes keep lists as comma- or semicolon-separated
 * strings and parse them on first access into cached arrays, so later edits to the string are not
 * seen.
 */
using System.Collections.Generic;
using UnityEngine;
using Thinksea;
public class GameData
{
    #region Data
    /// <summary>
    /// These arrays and lists have no initializer and stay null until assigned, unlike the
    /// dictionaries below.
    /// </summary>
    public static Discount[] disMap;
    public static string[] normalMusics;
    public static Baoxiangsuiji[] BaoxiangsuijiMap;
    public static Pkbonus[] Pkbonuss;
    public static string[] lightdatas;
    public static List<int> sences;
    public static List<string> musicrule;
    /// <summary>
    /// 翅膀服饰
    /// </summary>
    public static Dictionary<int, Clothesandwing> goods = new Dictionary<int, Clothesandwing>();
    /// <summary>
    /// 商店表
    /// </summary>
    public static Dictionary<int, Shop> shop = new Dictionary<int, Shop>();
    /// <summary>
    /// 小屋商店表
    /// </summary>
    public static Dictionary<int, Shop> roomshop = new Dictionary<int, Shop>();
    /// <summary>

    /// 道具配置
    /// </summary>
    public static Dictionary<int, Item> item = new Dictionary<int, Item>();
    /// <summary>
    /// 障碍物
    /// </summary>
    public static Dictionary<int, Obstacle> obstacleMap = new Dictionary<int, Obstacle>();
    /// <summary>
    /// 地图预设关卡 随机时的判定规则
    /// </summary>
    public static Dictionary<int, CreateRule> createRuleMap = new Dictionary<int, CreateRule>();
    /// <summary>
    /// 事项
    /// </summary>
    public static Dictionary<int, Obj> ObjMap = new Dictionary<int, Obj>();
    /// <summary>
    /// 支付
    /// </summary>
    public static Dictionary<int, Pay> pay = new Dictionary<int, Pay>();
    /// <summary>
    /// 特价
    /// </summary>
    public static Dictionary<int, Tejia> sp = new Dictionary<int, Tejia>();
    /// <summary>
    /// 一元酒屋
    /// </summary>
    public static List<Lottery> lotteryYF = new List<Lottery>();
    /// <summary>
    /// 停驻酒屋
    /// </summary>
    public static List<Lottery> lotteryTG = new List<Lottery>();
    /// <summary>
    /// 一元最大概率
    /// </summary>
    public static int lotteryYFMax = 0;
    /// <summary>
    /// 停驻最大概率
    /// </summary>
    public static int lotteryTGMax = 0;
    /// <summary>
    /// 签到
    /// </summary>
    public static Dictionary<int, Sign> signMap = new Dictionary<int, Sign>();
    /// <summary>
    /// 乐器配置表
    /// </summary>
    public static Dictionary<int, Instruments> musicMap = new Dictionary<int, Instruments>();


    /// <summary>
    /// 任务
    /// </summary>
     public static Dictionary<int, Task> taskMap = new Dictionary<int, Task>();
    public static List<Player> player = new List<Player>();
    /// <summary>
    /// 房间模型购买表
    /// </summary>
    public static Dictionary<int, Room> roomMap = new Dictionary<int, Room>();

    public static Dictionary<int, Level> roadRwardMap = new Dictionary<int, Level>();

    public static List<Level> roadLevels = new List<Level>();

    public static Dictionary<int, int> spRoadIdMap = new Dictionary<int, int>();

    public static Dictionary<int, Rank> rankMap = new Dictionary<int, Rank>();

    public static List<Match> noteMatch = new List<Match>();

    public static List<Match> candyMacth = new List<Match>();
    
    /// <summary>
    /// 通过活动id，查询出需要的（条件，金额，倍数）
    /// </summary>
    public static Dictionary<int, Synthesis> synthesisMap = new Dictionary<int, Synthesis>();

    public static Dictionary<int, int[]> bisaiaiMap = new Dictionary<int, int[]>();

    public static Dictionary<int, int> FloorFirst = new Dictionary<int, int>();

    public static List<RankingAward> WorldrankList = new List<RankingAward>();

    /// <summary>
    /// Each key maps to a list of Flight records, each pairing a chibangid with a roadid.
    /// </summary>
    public static Dictionary<int, List<Flight>> WingRoadMap = new Dictionary<int, List<Flight>>();

    public static Dictionary<string, string> LanguagesMap = new Dictionary<string, string>();
    #endregion xml
    public static int scencId = 1;
    /// <summary>
    /// 渠道
    /// </summary>
    public static string channel = "uc";

    #region Method
    /// <summary>
    /// Raises moneyRefresh only when a handler is attached, so calling it with no subscribers does
    /// nothing.
    /// </summary>
    public static void MoneyRefresh()
    {
        if (moneyRefresh != null)
            moneyRefresh();
    }
    /// <summary>
    /// 货币刷新
    /// </summary>
    public static event MoneyRefresh moneyRefresh;


    /// <summary>
    /// 服饰和翅膀更换刷新
    /// </summary>
    public static event MoneyRefresh roleChange;

    /// <summary>
    /// Same null check for roleChange, which shares the MoneyRefresh delegate type.
    /// </summary>
    public static void RoleChange()
    {
        if (roleChange != null)
            roleChange();
    }


    /// <summary>
    /// The loaded asset is cast with as to TextAsset, so a missing asset or one of another type
    /// gives null and throws when .text is read.
    /// </summary>
    public static T GetXml<T>(string path)
    {
        Object data = Resources.Load(path);
        return XmlProcess.DeserializeObject<T>((data as TextAsset).text);
    }

    /// <summary>
    /// 根据场景获取(预设关卡)
    /// </summary>
    /// <param name="scencId"></param>
    /// <returns></returns>
    public static List<int> GetPresetIDs(int scencId)
    {
        // Scans every rule in createRuleMap and returns each obstacle and floor id once, in
        // first-seen order.
        List<int> list = new List<int>();
        foreach (CreateRule item in createRuleMap.Values)
        {
            for (int i = 0; i < item.ObstacleIds.Length; i++)
            {
                // -10000 and -1 are skipped. Obstacle ids absent from obstacleMap are logged with
                // the rule id and then dropped.
                if (item.ObstacleIds[i] == -10000)
                    continue;
                if (item.ObstacleIds[i] == -1)
                    continue;
                if (!obstacleMap.ContainsKey(item.ObstacleIds[i]))
                {
                    Debug.Log(item.id);
                    continue;
                }
                if (list.Contains(item.ObstacleIds[i]))
                    continue;
                list.Add(item.ObstacleIds[i]);
            }
            // Floor ids skip only -1 and are not checked against obstacleMap.
            for (int i = 0; i < item.FloorIds.Length; i++)
            {
                if (item.FloorIds[i] == -1)
                    continue;

                if (list.Contains(item.FloorIds[i]))
                    continue;
                list.Add(item.FloorIds[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 随机物的规则
    /// </summary>
    /// <param name="scencId"></param>
    /// <returns></returns>
    public static List<int> GetCreateRule(int scencId)
    {
        // Collects the ids of rules whose sence equals scencId, in the map's enumeration order.
        List<int> list = new List<int>();
        foreach (CreateRule item in createRuleMap.Values)
        {
            if (item.sence == scencId)
                list.Add(item.id);
        }
        return list;
    }
    #endregion fun
}
#region class
//翅膀，服装信息
public class Clothesandwing
{
    /// <summary>
    /// RunClear treats 1 as clothing, keyed by roleId and id, and 2 as a wing, keyed by id.
    /// </summary>
    public int type;//服装或翅膀
    public int id;
    public int roleId;//适应角色
    public string name;
    public string jiesao;
    /// <summary>
    /// 简述
    /// </summary>
    public string description;
    public int price;//价格
    public int priceType;//1为蘑菇2为金币
    public int number;
    /// <summary>
    /// Model name (see Tool.getHomeResoucePath).
    /// </summary>
    public string pic;
    /// <summary>
    /// Part under Resources/PlayerModels/role&lt;role&gt;/, or "1" for none (LoadModel).
    /// </summary>
    public string path;
}

//商店免费道具配置
public class Shop
{
    public int id;
    public string name;
    public int objId;
    public int type;//限制类型(天数)
    public int price;
}

// 道具表
public class Item
{
    public int id;
    public string name;
    public string description;
    public int price;
}

/// <summary>
/// 酒屋
/// </summary>
public class Lottery
{
    public int id;
    public int type;
    public int itemId;
    public int count;
    public int gailv;
}

/// <summary>
/// 支付
/// </summary>
public class Pay
{
    public int id;
    public string name;
    public int price;
    public int count;
    public int type;
}

/// <summary>
/// 障碍物实体
/// </summary>
public class Obstacle
{
    public int id;
    public int type;
    public string modelname;
    public int instanceLeght;
    public int effectTime;
    public int number;
    public int iconId;
    public string description;
    public int height;
}

/// <summary>
/// 特价礼包
/// </summary>
public class Tejia
{
    public int id;
    public string giftid;
    public string jiangli;
    public string number;
    public string name;
    public int jiage;
    public int xianjia;
    int[] jianglis;
    /// <summary>
    /// Parses jiangli once and caches the result, so "1001,2002" gives [1001, 2002]. A part that is
    /// not an integer, such as "a" in "3,a", makes Convert.ToInt32 throw.
    /// </summary>
    public int[] Jianglis
    {
        get
        {
            if (jianglis == null)
            {
                string[] strs = jiangli.Split(',');
                jianglis = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    jianglis[i] = System.Convert.ToInt32(strs[i]);
                }
            }
            return jianglis;
        }
    }
    int[] numbers;
    /// <summary>
    /// Same comma parse and caching for number.
    /// </summary>
    public int[] Numbers
    {
        get
        {
            if (numbers == null)
            {
                string[] strs = number.Split(',');
                numbers = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    numbers[i] = System.Convert.ToInt32(strs[i]);
                }
            }
            return numbers;
        }
    }
    string[] names;
    /// <summary>
    /// Splits name on commas without trimming, so "A, B" gives "A" and " B".
    /// </summary>
    public string[] Names
    {
        get
        {
            if (names == null)
            {
                string[] strs = name.Split(',');
                names = new string[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    names[i] = strs[i];
                }
            }
            return names;
        }
    }
}

/// <summary>
/// 预设关卡
/// </summary>
public class CreateRule
{
    public int id;
    /// <summary>
    /// 城市水平大小
    /// </summary>
    public int leght;
    /// <summary>
    /// 随机障碍物的种类
    /// </summary>
    public string obstacleid;
    /// <summary>
    /// 随机障碍物的位置
    /// </summary>
    public string obstacleposition;
    /// <summary>
    /// 地板的种类
    /// </summary>
    public string floorid;
    /// <summary>
    /// 地板的位置
    /// </summary>
    public string floorposition;
    /// <summary>
    /// 难度等级
    /// </summary>
    public int hard;
    /// <summary>
    /// 1为随机，2为预设
    /// </summary>
    public int type;

    /// <summary>
    /// 场景号
    /// </summary>
    public int sence;
    /// <summary>
    /// 关卡对应的背景音乐
    /// </summary>
    public string music;

    int[] obstacleIds;

    /// <summary>
    /// An empty obstacleid splits into one empty part, which Convert.ToInt32 rejects with a
    /// FormatException.
    /// </summary>
    public int[] ObstacleIds
    {
        get
        {
            if (obstacleIds == null)
            {
                string[] strs = obstacleid.Split(',');
                obstacleIds = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    obstacleIds[i] = System.Convert.ToInt32(strs[i]);
                }
            }
            return obstacleIds;
        }
    }
    Vector3[] obstaclePositions;
    /// <summary>
    /// Entries are separated by ';' and coordinates by ','. "1.5,0,2" gives (1.5, 0, 2), and an
    /// entry with no comma, such as "-1", gives Vector3.zero. A coordinate that fails TryParse
    /// becomes 0.
    /// </summary>
    public Vector3[] ObstaclePositions
    {
        get
        {
            if (obstaclePositions == null)
            {
                string[] strs = obstacleposition.Split(';');
                obstaclePositions = new Vector3[strs.Length];
                for (int i = 0; i < obstaclePositions.Length; i++)
                {
                    string[] pst = strs[i].Split(',');
                    if (pst.Length == 1)
                    {
                        obstaclePositions[i] = Vector3.zero;
                        continue;
                    }
                    float.TryParse(pst[0], out obstaclePositions[i].x);
                    float.TryParse(pst[1], out obstaclePositions[i].y);
                    float.TryParse(pst[2], out obstaclePositions[i].z);
                }
            }
            return obstaclePositions;
        }
    }
    int[] floorIds;
    /// <summary>
    /// Same parse rules as ObstacleIds, applied to floorid.
    /// </summary>
    public int[] FloorIds
    {
        get
        {
            if (floorIds == null)
            {
                string[] strs = floorid.Split(',');
                floorIds = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    floorIds[i] = System.Convert.ToInt32(strs[i]);
                }
            }
            return floorIds;
        }
    }
    Vector3[] floorPositions;
    /// <summary>
    /// Same format as ObstaclePositions, except there is no single-part case: every entry needs at
    /// least three comma parts, or indexing throws.
    /// </summary>
    public Vector3[] FloorPositions
    {
        get
        {
            if (floorPositions == null)
            {
                string[] strs = floorposition.Split(';');
                floorPositions = new Vector3[strs.Length];
                for (int i = 0; i < floorPositions.Length; i++)
                {
                    string[] pst = strs[i].Split(',');
                    float.TryParse(pst[0], out floorPositions[i].x);
                    float.TryParse(pst[1], out floorPositions[i].y);
                    float.TryParse(pst[2], out floorPositions[i].z);
                }
            }
            return floorPositions;
        }
    }
}

/// <summary>
/// 出现的奖励
/// </summary>
public class Obj
{
    public int id;
    public int itemId;
    /// <summary>
    /// 概率
    /// </summary>
    public int gailv;
    /// <summary>
    /// 金额
    /// </summary>
    public int count;
}

/// <summary>
/// 签到
/// </summary>
public class Sign
{
    public int id;
    public string cycle;
    public int reward;
    public int number;
}

/// <summary>
/// 乐器
/// </summary>
public class Instruments
{
    /// <summary>
    /// RefreshInstrumentsChild reads type and zynumber: type 1 adds zynumber / 100 to jifen, and
    /// any other type adds zynumber to run.
    /// </summary>
    public int id;
    public string name;
    public int instrumentsID;
    public int number;
    /// <summary>
    /// 倍数加成
    /// </summary>
    public int type;
    /// <summary>
    /// 加成比例
    /// </summary>
    public int zynumber;
    public string explain;
    public string plus;
}

/// <summary>
/// 任务
/// </summary>
public class Task
{
    public int id;
    public int typeO;
    public int typeT;
    public int count;
    public int tId;
    public int number;
    public int objId;
    public int num;
    public string description;
}

/// <summary>
/// 人物
/// </summary>
public class Player
{
    public int id;
    public string name;
    public int clothesId;
    public int price;
    public int number;
}

/// <summary>
/// 小屋
/// </summary>
public class Room
{
    public int id;
    public string name;
    public int type;
    public int isG;
    public int num;
}

public class Level
{
    /// <summary>
    /// Defaults to scene 1 when the data does not set it.
    /// </summary>
    public int sence = 1;
    public int id;
    public int createCount;
    public int rewardId;
    public int rewardCont;
    public string hard;
    public int speed;
    int[] hards;
    /// <summary>
    /// Parses hard once, so "1,2,3" gives [1, 2, 3]; an empty string or a non-numeric part throws
    /// in Convert.ToInt32.
    /// </summary>
    public int[] Hards
    {
        get
        {
            if (hards == null)
            {
                string[] strs = hard.Split(',');
                hards = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    hards[i] = System.Convert.ToInt32(strs[i]);
                }
            }
            return hards;
        }
    }
}

public class Synthesis
{
    public int id;
    public int ObjId;
    public int type;
    public int count1;
    public int count2;
    public int count3;
}

public class Discount
{
    public int distance;
    public float limit;
    public int count;
}

public class Match
{
    public int id;
    public int tye;
    public int ranking;
    public int reward;
    public int rewardid;
}

public class Music
{
    public int id;
    public string muname;
}

public class Bisaiai
{
    public int id;
    public int type;
    public int ratio;
}

//酒屋奖池
public class Rank
{
    public int id;
    public int Ranking;
    public int reward;
    public int rewardID;

}

//宝箱随机
public class Baoxiangsuiji
{
    public int id;
    public int rewardid;
    public int numberO;
    public int gailv;

}
//world排行榜
public class RankingAward
{
    public int id;
    public int Ranking;
    public int reward;
    public int rewardID;
}

public class Flight
{
    public int id;
    public int chibangid;
    public int roadid;
}

public class Pkbonus
{
    public int id;
    public int type;
    public int PkbonusID;
    public string name;
    public int number;//物品数量
    public int probability;//权重
}
public class Languages
{
    public string id;
    public string chinese;
    public string indonesian;
}

#endregion class
