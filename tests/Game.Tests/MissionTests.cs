using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J13 after a boot and a guest login: lottery draws on the lobby's lottery screen move the daily
/// mission 40004 (1 draw) and the achievements 41004-41006 (1, 2, 10 draws); the claims are made
/// on the lobby's mission screen.
/// </summary>
public class MissionTests
{
    static MissionManager Login(string dir)
    {
        Start.Boot(dir);
        Start.Login();
        return MissionManager.instance;
    }

    /// <summary>Free draws taken one by one, each waited for until its reel stops.</summary>
    static void Draw(int times)
    {
        GameCache.user.LotteryCount = times;
        MainScene.Instance.RewardClick();
        Engine.Run(2);
        CJChild lottery = Object.FindObjectOfType<CJChild>();
        Button one = lottery.transform.FindChild("one").GetComponent<Button>();
        for (int i = 0; i < times; i++)
        {
            lottery.oneClick(0);
            Engine.Run(1000, () => one.interactable);
        }
        lottery.BackClick();
    }

    static Mission Get(MissionManager mm, int id)
    {
        return mm.DayMissions.Concat(mm.AchievementMissions).SingleOrDefault(m => m.task.id == id);
    }

    [Fact]
    public void J13_DrawsMoveMissionsACompleteOnePaysOnce()
    {
        MissionManager mm = Login(Start.NewFolder());
        Assert.DoesNotContain(mm.DayMissions.Concat(mm.AchievementMissions), m => m.taskType == TaskType.Buy); // nothing reports a buy
        Draw(2);
        Assert.True(Get(mm, 40004).Complete);
        Assert.Equal(new[] { 41004, 41005 }, mm.AchievementMissions.Where(m => m.Complete).Select(m => m.task.id));
        Assert.Equal(2, Get(mm, 41006).Count);

        MainScene.Instance.MissionClick();
        Engine.Run(2);
        MissionChild screen = MissionChild.instance;
        screen.Refresh(1); // the achievements tab
        Engine.Run(5);
        MissionGrid grid = screen.list.Select(g => g.GetComponent<MissionGrid>())
            .Single(g => g.transform.FindChild("instroduce").GetComponent<Text>().text == GameData.taskMap[41005].description);
        grid.Click();
        grid.Click(); // a double tap, before the list is built again
        Assert.Equal(2, GameCache.items[30004].Count);
        Assert.Equal(2, LocalServer.Instance.GetModel<UserItem>("Item_30004").Count);
        Assert.Equal("提交出错", Object.FindObjectOfType<TipMessage>().transform.FindChild("tip").GetComponent<Text>().text);
        Assert.Equal(new[] { 41005 }, mm.OverAchievemnets);
        Assert.Equal(1f / GameData.taskMap.Values.Count(t => t.typeO != 1), mm.GetAchiRate());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J13_ProgressKeptAcrossStartsDailyResetsOnANewDayAchievementsDoNot()
    {
        string dir = Start.NewFolder();
        Login(dir);
        Draw(1);
        Application.Quit();

        MissionManager mm = Login(dir);
        Assert.True(Get(mm, 40004).Complete);
        Assert.Equal(1, Get(mm, 41006).Count);
        PlayerPrefs.SetString(StringConst.daymissions, System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Application.Quit();

        mm = Login(dir);
        Assert.Equal(0, Get(mm, 40004).Count);
        Assert.True(Get(mm, 41004).Complete);
        Assert.Equal(1, Get(mm, 41006).Count);
        Assert.Empty(Engine.Errors);

        // Every achievement claimed: the mission screen still opens.
        LocalServer.Instance.SetModel(StringConst.Over_Achieve, GameData.taskMap.Values.Where(t => t.typeO != 1).Select(t => t.id).ToArray());
        Application.Quit();
        mm = Login(dir);
        Assert.Empty(mm.AchievementMissions);
        MainScene.Instance.MissionClick();
        Engine.Run(2);
        Assert.True(MissionChild.instance.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
