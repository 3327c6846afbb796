using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
    const string Day = "2024-05-01 10:00:00", NextDay = "2024-05-02 09:00:00";

    /// <summary>
    /// A start up to TimeTick.Init after login: boot objects, the task rows (1 daily: run 200 m for
    /// 2 × item 30004; 2 and 3 achievements: 1 and 10 lottery draws for 100 notes) and the player
    /// as LoginScene makes or restores it.
    /// </summary>
    static MissionManager Login(string dir, string day)
    {
        Start.Fresh(dir);
        Engine.Spawn("TimeTick TimeTick LocalServer MissionManager", "Ui TipMessage ImageShow");
        Engine.Frame();
        GameData.taskMap.Add(1, new Task { id = 1, typeO = 1, typeT = (int)TaskType.Run, tId = -1, number = 200, objId = 30004, num = 2, description = "run" });
        GameData.taskMap.Add(2, new Task { id = 2, typeO = 2, typeT = (int)TaskType.Tarven, tId = -1, number = 1, objId = 30007, num = 100, description = "draw" });
        GameData.taskMap.Add(3, new Task { id = 3, typeO = 2, typeT = (int)TaskType.Tarven, tId = -1, number = 10, objId = 30007, num = 100, description = "draws" });
        GameData.lotteryYF.Add(new Lottery { itemId = 30005, count = 1, gailv = 10000 });
        GameCache.user = LocalServer.Instance.GetModel<User>("User") ?? new User { name = "amy", role = 101, wing = 10001 };
        LocalServer.Instance.SetModel("User", GameCache.user);
        GameCache.items.Add(30004, LocalServer.Instance.GetModel<UserItem>("Item_30004") ?? new UserItem { id = 30004, itemId = 30004 });
        TimeTick.instance.Init(day);
        return MissionManager.instance;
    }

    [Fact]
    public void J13_PlayMovesMissionsAndACompleteOnePaysOnce()
    {
        MissionManager mm = Login(Start.NewFolder(), Day);
        GameRecord rec = Engine.Spawn("Rec GameRecord")[0].GetComponent<GameRecord>();
        rec.UpRunDis(150);
        Mission run = mm.DayMissions[0];
        Assert.Equal(150, run.Count);
        Assert.False(mm.chekDaycom());
        rec.UpRunDis(120);
        Assert.True(run.Complete && mm.chekDaycom());
        Tool.choujiang(1);
        Assert.True(mm.checkAchcom());
        Assert.Equal(new[] { 2, 3 }, mm.AchievementMissions.Select(m => m.task.id));
        Assert.Equal(1, mm.AchievementMissions[1].Count);

        MissionGrid grid = Engine.Spawn("Grid MissionGrid")[0].GetComponent<MissionGrid>();
        grid.transform.FindChild("lingqu").gameObject.AddComponent<Button>(); // the prefab's claim button
        grid.Open(run);
        grid.Click();
        Assert.Equal(2, GameCache.items[30004].Count);
        Assert.Equal(2, LocalServer.Instance.GetModel<UserItem>("Item_30004").Count);
        Assert.Empty(mm.DayMissions);
        grid.Click();
        Assert.Equal(2, GameCache.items[30004].Count);
        Assert.Equal("提交出错", Object.FindObjectOfType<TipMessage>().transform.FindChild("tip").GetComponent<Text>().text);

        grid.Open(mm.AchievementMissions[0]);
        grid.Click();
        Assert.Equal(100, GameCache.user.Note);
        Assert.Equal(new[] { 2 }, mm.OverAchievemnets);
        Assert.Equal(0.5f, mm.GetAchiRate());
        Assert.False(mm.checkAchcom());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J13_ProgressKeptAcrossStartsDailyResetsOnANewDayAchievementsDoNot()
    {
        string dir = Start.NewFolder();
        MissionManager mm = Login(dir, Day);
        Engine.Spawn("Rec GameRecord")[0].GetComponent<GameRecord>().UpRunDis(150);
        Tool.choujiang(2);
        RewardDTO got = null;
        mm.SendToServer(2, r => got = r);
        Assert.Equal(30007, got.code);
        Application.Quit();

        mm = Login(dir, Day);
        Assert.Equal(150, mm.DayMissions[0].Count);
        Assert.Equal(2, mm.AchievementMissions.Single().Count);
        Assert.Equal(0.5f, mm.GetAchiRate());
        Application.Quit();

        mm = Login(dir, NextDay);
        Assert.Equal(0, mm.DayMissions[0].Count);
        Assert.Equal(2, mm.AchievementMissions.Single().Count);
        Assert.Equal(new[] { 2 }, mm.OverAchievemnets);
        Assert.Empty(Engine.Errors);
    }
}
