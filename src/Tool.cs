/*
 * Static helpers shared across the game: orientation switching with a delayed return to
 * auto-rotation, mapping item ids to ItemCode ranges, granting world-rank rewards, weighted
 * lottery draws, a Unix timestamp and string formatting. Reward grants go through
 * GameCache.AddItem, then analytics and task checks. choujiang also keeps its latest draw in
 * nowData.
 */
using BestHTTP;
using RenleRo.JSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Tool
{
    /// <summary>
    /// Values for ReOrientation's type argument.
    /// </summary>
    public const int LANDSCAPE = 0;
    public const int PORTRAIT = 1;
    /// <summary>
    /// Currency ids: piece is the note, candy the candy (as ItemCode.Note and ItemCode.Candy).
    /// </summary>
    public enum GoodsID { piece = 30007, candy = 30008 }
    /// <summary>
    /// The model name ABLoader.LoadModel loads for a Clothesandwing.pic.
    /// </summary>
    public static string getHomeResoucePath(string pic) { return pic; }
    /// <summary>
    /// Holds the array returned by the last choujiang call that drew at least one reward.
    /// </summary>
    public static RewardDTO[] nowData;
    /// <summary>
    /// One generator shared by every draw, not created per call.
    /// </summary>
    private static readonly System.Random random = new System.Random();
    /// <summary>
    /// Plain word list; some entries repeat, such as 南宫.
    /// </summary>
    public static string[] xing = new string[] {
"萌萌的",
"冷",
"皇族",
"古怪的",
"王",
"子",
"专属~",
"非主流的",
"完美的",
"冰激凌",
"经典的",
"回忆中的",
"独恋",
"传说的",
"可爱的",
"单身的",
"恋",
"千语",
"午夜",
"倾城",
"慕容",
"欧阳",
"南宫",
"伊凡",
"百合",
"哈利.",
"卑弥呼",
"彩虹",
"演绎",
"司马",
"纳兰",
"自由的",
"守护",
"华丽的",
"叶赫",
"左岸",
"贝塔",
"挚爱",
"妖娆的",
"追梦",
"红人馆",
"星光",
"笑傲.",
"神圣的",
"大爱",
"天使",
"温柔的",
"艾瑞莎.",
"无情的",
"潇洒的",
"无忧的",
"繁华的",
"柔情的",
"绝版的",
"寂寞的",
"幻想的",
"旋律的",
"优雅的",
"精彩的",
"辉煌的",
"荣耀的",
"梦之",
"寻梦.",
"精英的",
"兮夜.",
"记忆.",
"伤心的",
"迷糊的",
"善良的",
"安",
"忧郁的",
"琼斯.",
"刀妹",
"寂寞",
"嘉利.",
"夏",
"丹.",
"呵呵哒",
"冰冰",
"道尔.",
"珈蓝",
"七七",
"阿",
"舞",
"小乔",
"坏坏",
"神奇的",
"吃货",
"兰斯",
"罗",
"不爱",
"白",
"凯特",
"李",
"加菲猫",
"妖孽",
"蝴蝶",
"跳舞的",
"海边的",
"苏",
"马",
"小狐狸",
"蓉",
"尼",
"唐",
"董小姐",
"懒癌",
"明日香",
"关",
"宝宝",
"公孙",
"上官",
"南宫",
"暖暖",
};

    /// <summary>
    /// Second word list; it also repeats entries such as 猫猫 and 苏珊.
    /// </summary>
    public static string[] ming = new string[] {
"小乖",
"香远",
"丽影",
"莎",
"丫头",
"阿木",
"银铃",
"小Q",
"芳芳",
"小八",
"八酱",
"喵酱",
"小笨蛋",
"可可",
"燕尾蝶",
"姑娘",
"小妞",
"小小",
"玲玲",
"啊绫",
"美人",
"妖精",
"娜娜",
"小娜",
"莎",
"小鱼",
"潇雨",
"猫猫",
"玄子",
"国宝",
"熊猫",
"蕊",
"小蕊",
"七夜",
"笑笑",
"泪",
"星星",
"淑女",
"梦",
"小梦",
"晓梦",
"茉莉",
"牡丹",
"咩咩",
"小珊",
"天使",
"咪咪",
"蜜蜜",
"小蜜",
"小秘",
"莫莫",
"沫沫",
"么么",
"猫猫",
"美子",
"雯雯",
"小雯",
"晓雯",
"乐乐",
"小仙",
"仙儿",
"格格",
"小倩",
"花花",
"小茜",
"小倩",
"公主",
"小诺",
"小",
"多多",
"汐",
"羊羊",
"鬼鬼",
"小鬼",
"雪舞",
"琪琪",
"温柔",
"小姐",
"雪舞",
"心儿",
"欣儿",
"馨儿",
"小静",
"虹虹",
"傲雪",
"忽忽",
"素素",
"雨滴",
"媛媛",
"桃子",
"悠悠",
"小夏",
"小嫣",
"语嫣",
"天涯",
"阿欣",
"青青",
"大白",
"小白",
"白白",
"樱花",
"梧桐",
"月影",
"小花",
"小兔",
"蘑菇",
"小丫",
"晨曦",
"如梦",
"囡囡",
"海棠",
"婷婷",
"嘟嘟",
"兔兔",
"糖糖",
"三月",
"风铃",
"落落",
"薇薇安",
"罂粟",
"妮子",
"丹丹",
"褒姒",
"糖果",
"菲菲",
"羽毛",
"萝莉",
"落雪",
"花飞",
"暗香",
"夏天",
"小妖",
"淡淡",
"浅浅",
"小可",
"桃子",
"香香",
"小七",
"漫漫",
"华尔兹",
"妲己",
"温妮",
"—妮雅",
"伊芳",
"莎拉",
"娜娜",
"席梦娜",
"苏菲亚",
"金",
"苏珊",
"卢比奥",
"苏西",
"苏珊",
"泰贝莎",
"库克",
"特莉萨",
"丝丝",
"席拉",
"哎呦喂",
"蒂法尼",
"翠花",
"翠丝特",
"安妮",
"优拉",
"艾",
"厄休拉",
"瓦勒莉",
"猫猫",
"潘妮",
"菲莉帕",
"芭比",
"菲丽丝",
"朵拉",
"波比",
"普莉玛",
"昆娜",
"昆蒂娜",
"瑞琪儿",
"瑞伊",
"蕾娜塔",
"蕾妮",
"莉达",
"克也",
"菲菲",
"罗克珊",
"薇薇",
"莎莉",
"莎洛姆",
"莎曼撤",
"珊多拉",
"仙蒂",
"莎拉",
"赛拉",
"萨琳娜",
"沙伦",
"悠悠",
"雪莉",
"希贝儿",
"玛拉",
"蜜尔娜",
"南希",
"棒棒糖",
"纳塔利",
"内丽",
"妮可",
"可可可",
"妮娜",
"诺拉",
"诺维雅",
"妮蒂亚",
"欧尔佳",
"奥丽芙",
"佩格",
"蓓姬",
"帕梅拉",
"潘多拉",
"赛拉",
"佩儿",
"玛丽",
"穆琳",
"香菱",
"玛可欣",
"梅",
"西施",
"玛希",
"梅莉",
"米歇尔",
"蜜妮安",
"索菲亚",
"米兰达",
"蜜莉恩",
"向日葵",
"茉莉",
"",
"莫妮卡",
"穆丽儿",
"朱蒂",
"朱莉娅",
"朱莉",
"朱丽叶",
"博德",
"叶子",
"凯瑟琳",
"凯莉",
"金百莉",
"三三",
"莉娜",
"丽莲",
"佩佩",
"莉斯",
"洛兰",
"琳",
"莎莎",
"玛琪",
"玛吉",
"梅蜜",
"曼蒂",
"玛西亚",
"杰斯卡",
"米希尔",
"马丽娜",
"玛乔丽",
"马莎",
"玛蒂娜",
"汉纳",
"哈莉特",
"赫瑟尔",
"赫蒂",
"海伦",
"希尔达",
"雯雯",
"艾娜",
"艾琳",
"爱莉丝",
"艾尔玛",
"艾薇",
"杰奎琳",
"婕咪",
"珍",
"珍妮特",
"林妹妹",
"琴",
"姬儿",
"乔",
"琼",
"阿芙拉",
"阿加莎",
"艾丽斯",
"爱玛",
"晴",
"艾咪",
"安妮",
"安娜",
"艾谱莉",
"艾琳娜",
"阿雅",
"奥德丽",
"芭芭拉",
"贝琳达",
"宝钗",
"妖妖",
"百丽儿",
"贝丝",
"贝芙",
"布兰琪",
"卡米拉",
"坎蒂丝",
"卡拉",
"卡萝",
"卡罗琳",
"晴雯",
"凯丝",
"夏洛特",
"绮莉",
"克洛怡",
"克莱儿",
"克莱拉",
"卡洛儿",
"黛西",
"黛儿",
"敏英",
"黛芙妮",
"袭人",
"五月",
"黛碧",
"迪得莉",
"迪丽雅",
"丹尼丝",
"Fly",
"蘑菇",
"王子",
"骑士",
"帅帅",
"小帅",
"绅士",
"佐助",
"鸣人",
"卡卡西",
"小哥",
"小墨",
"墨尘",
"小林",
"悟空",
"小傻瓜",
"小雨",
"小宇",
"小羽",
"小渔",
"小煜",
"潇雨",
"小瑜",
"晓宇",
"小禹",
"玉娜",
"包子",
"豆浆",
"志伟",
"小辉",
"小二",
"瑞",
"小瑞",
"墨墨",
"阿修罗",
"匪徒",
"汏少爺",
"花满楼",
"榮耀",
"誑磝",
"輝煌",
"神气",
"先生",
"浪子",
"空空",
"卡卡",
"清景",
"晓林",
"庆",
"阿信",
"波特",
"草雉",
"巴神",
"笨笨",
"飞飞",
"浮云",
"仙人",
"东东",
"天宇",
"灰狼",
"光光",
"阳阳",
"冷风",
"竹子",
"牙牙",
"小神",
"泡泡",
"战神",
"使者",
"小龙",
"胖胖",
"闹闹",
"毛毛",
"大飞",
"皇帝",
"春哥",
"酷酷",
"圈圈",
"麦兜",
"熊熊",
"夜夜",
"麒麟",
"天空",
"阿萨",
"公主",
"贝蒂",
"布莱兹",
"布鲁克",
"夏洛特",
"谢里尔",
"克莱拉",
"小灰灰",
"多拉",
"伊甸",
"伊迪丝",
"艾伦",
"费滋",
"弗莉达",
"喵喵",
"乔菲",
"吉榭尔",
"雪人",
"赫达",
"海伦",
"小萝卜",
"艾尔玛",
"茜茜",
"乔伊",
"乔伊斯",
"猪猪",
"卡玛",
"吉蒂",
"罗瑞尔",
"罗伦",
"盖尔",
"林赛",
"洛兰",
"穆得",
"塞尔特",
"精灵",
"梅根",
"欧尔佳",
"波比",
"罗伯塔",
"女神",
"丝柏凌",
"丝特勒",
"美美",
"厄休拉",
"维隆卡",
"维维",
"维文",
"微微",
"思妍",
"微笑",
};
    /// <summary>
    /// The branch depends on the current orientation flag and on whether width exceeds height.
    /// Where the screen does not match type, it forces an orientation, and for LANDSCAPE or
    /// PORTRAIT it enables auto-rotation only for that pair. Example: LandscapeLeft at 1920x1080
    /// with type PORTRAIT forces Portrait and allows only the portrait rotations.
    /// </summary>
    public static void ReOrientation(this MonoBehaviour mono, int type)
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            if (Screen.width > Screen.height)
            {
                if (type == PORTRAIT)
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                    Screen.autorotateToPortrait = true;
                    Screen.autorotateToPortraitUpsideDown = true;
                    Screen.autorotateToLandscapeLeft = false;
                    Screen.autorotateToLandscapeRight = false;
                }
                else
                {
                    Screen.autorotateToPortrait = false;
                    Screen.autorotateToPortraitUpsideDown = false;
                    Screen.autorotateToLandscapeLeft = true;
                    Screen.autorotateToLandscapeRight = true;
                }
            }
            else
            {
                if (type == LANDSCAPE)
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                    Screen.autorotateToPortrait = false;
                    Screen.autorotateToPortraitUpsideDown = false;
                    Screen.autorotateToLandscapeLeft = true;
                    Screen.autorotateToLandscapeRight = true;
                }
                else
                {
                    Screen.autorotateToPortrait = true;
                    Screen.autorotateToPortraitUpsideDown = true;
                    Screen.autorotateToLandscapeLeft = false;
                    Screen.autorotateToLandscapeRight = false;
                }
            }
        }
        else
        {
            if (Screen.width > Screen.height)
            {
                if (type == LANDSCAPE)
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    Screen.autorotateToPortrait = false;
                    Screen.autorotateToPortraitUpsideDown = false;
                    Screen.autorotateToLandscapeLeft = true;
                    Screen.autorotateToLandscapeRight = true;
                }
                else
                {
                    Screen.autorotateToPortrait = true;
                    Screen.autorotateToPortraitUpsideDown = true;
                    Screen.autorotateToLandscapeLeft = false;
                    Screen.autorotateToLandscapeRight = false;
                }
            }
            else
            {
                if (type == PORTRAIT)
                {
                    Screen.autorotateToPortrait = true;
                    Screen.autorotateToPortraitUpsideDown = true;
                    Screen.autorotateToLandscapeLeft = false;
                    Screen.autorotateToLandscapeRight = false;
                }
                else
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    Screen.autorotateToPortrait = false;
                    Screen.autorotateToPortraitUpsideDown = false;
                    Screen.autorotateToLandscapeLeft = true;
                    Screen.autorotateToLandscapeRight = true;
                }
            }
        }

        // mono must be on an active GameObject for the coroutine to start; the rotation limits set
        // above stay in place after reset.
        mono.StartCoroutine(reset());
    }

    /// <summary>
    /// After one second, switches to AutoRotation, which then turns only among the orientations
    /// left enabled.
    /// </summary>
    private static IEnumerator reset()
    {
        yield return new WaitForSeconds(1);
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>
    /// Ranges are tested in order and mostly exclusive: 100, 200 and 10000 give None, 11000 gives
    /// wudi, 30003 gives Double before the 30000 range is tested, and 75002 and 75099 both give
    /// music.
    /// </summary>
    public static ItemCode GetCode(int id)
    {
        ItemCode c = ItemCode.None;
        if (id > 100 && id < 200)
            //道具吸铁磁体
            c = ItemCode.maget;
        else if (id > 10000 && id < 11000)
            c = ItemCode.Swing;
        else if (id >= 11000 && id < 20000)
            c = ItemCode.wudi;
        //双倍积分
        else if (id == 30003)
            c = ItemCode.Double;
        else if (id > 30000 && id < 40000)
        {
            // Every id from 30001 to 39999 is a generic Item except the three codes below;
            // Tool.GoodsID uses the same 30007 and 30008.
            c = ItemCode.Item;
            if (id == 30008)
                c = ItemCode.Candy;
            if (id == 30007)
                c = ItemCode.Note;
            if (id == 30009)
                c = ItemCode.Tarvern;
        }
        else if (id > 60000 && id < 70000)
            c = ItemCode.Room;
        else if (id >= 75002 && id <= 75099)
        {
            c = ItemCode.music;
        }

        return c;
    }

    /// <summary>
    /// A rank of 0 or below returns null and grants nothing. Larger ranks are clamped to the last
    /// index, and rank serves directly as the index: with 10 entries, rank 3 reads entry 3 and rank
    /// 50 reads entry 9.
    /// </summary>
    public static RewardDTO getWorldReward(int rank)
    {
        if (rank <= 0)
            return null;
        if (rank > GameData.WorldrankList.Count - 1)
            rank = GameData.WorldrankList.Count - 1;
        RewardDTO r = new RewardDTO();
        r.code = GameData.WorldrankList[rank].rewardID;
        r.count = GameData.WorldrankList[rank].reward;
        GameCache.AddItem(r);
        // nextrankTime becomes local midnight at the start of tomorrow, stored as a
        // culture-formatted string.
        DateTime tomorrow = DateTime.Now.AddDays(1);
        tomorrow = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
        GameCache.user.nextrankTime = tomorrow.ToString();

        LocalServer.Instance.SetModel("User", GameCache.user);
        // The bonus event needs a generic Item with a GameData.item entry; the DP_GetItem report
        // below needs only the entry.
        if (GetCode(r.code) == ItemCode.Item)
        {
            if (GameData.item.ContainsKey(r.code))
            {
                Umeng.GA.Bonus(GameData.item[r.code].name, r.count, 300, Umeng.GA.BonusSource.排行奖励);
            }
        }
        GameCache.CheckGet(r, "世界排行");
        if (GameData.item.ContainsKey(r.code))
            SDKUnityCore.DP_GetItem("世界排行",GameData.item[r.code].name,r.count);
        return r;
    }

    /// <summary>
    /// Draws count rewards and grants each one as it is drawn; a count of 0 or below returns null
    /// and leaves nowData unchanged.
    /// </summary>
    public static RewardDTO[] choujiang(int count)
    {
        if (count <= 0)
            return null;
        RewardDTO[] rewards = new RewardDTO[count];
        for (int i = 0; i < count; i++)
        {
            RewardDTO reward = null;
            // roll runs from 0 to 10000 inclusive, and each entry's gailv is subtracted until it
            // goes negative. With weights 5000, 3000 and 2001, rolls 0–4999 pick the first entry,
            // 5000–7999 the second and 8000–10000 the third.
            int roll = random.Next(0, 10001);
            for (int j = 0; j < GameData.lotteryYF.Count; j++)
            {
                roll -= GameData.lotteryYF[j].gailv;
                if (roll < 0)
                {
                    reward = new RewardDTO();
                    reward.code = GameData.lotteryYF[j].itemId;
                    reward.count = GameData.lotteryYF[j].count;
                    break;
                }
            }
            // When the weights sum to no more than the roll, the first entry is given, so
            // lotteryYF must not be empty.
            if (reward == null)
            {
                reward = new RewardDTO();
                reward.code = GameData.lotteryYF[0].itemId;
                reward.count = GameData.lotteryYF[0].count;
            }
            // Per-reward task progress uses the reward's count and code, while the Tarven check
            // after the loop counts draws.
            MissionManager.instance.CheckTasks(TaskType.TavernGetItem, reward.count, reward.code);
            // Note rewards (30007) also get a currency bonus analytics event.
            if (reward.code == 30007)
                Umeng.GA.Bonus(reward.count, Umeng.GA.BonusSource.抽奖);
            GameCache.AddItem(reward);
            if (GetCode(reward.code) == ItemCode.Item)
            {
                if (GameData.item.ContainsKey(reward.code))
                {
                    Umeng.GA.Bonus(GameData.item[reward.code].name, reward.count, 300, Umeng.GA.BonusSource.抽奖);
                }
            }
            rewards[i] = reward;
            GameCache.CheckGet(reward, "抽奖");
            TimeTick.instance.DEBUG("抽奖：" + reward.code + "," + reward.count);
        }
        MissionManager.instance.CheckTasks(TaskType.Tarven, count, -1);
        nowData = rewards;
        return rewards;
    }

    /// <summary>
    /// Convert.ToInt64 rounds the fractional seconds to the nearest whole second, so a moment 0.6 s
    /// past a second reports the next one.
    /// </summary>
    public static string GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

    /// <summary>
    /// A call with no extra arguments passes an empty array, not null, so string.Format still runs:
    /// plain text comes back unchanged, but text with stray braces throws FormatException. Example:
    /// GetString("{0}%", 5) gives 5%.
    /// </summary>
    public static string GetString(string s, params object[] paras)
    {
        if(paras != null)
            s = string.Format(s, paras);
        return s;
    }
}
