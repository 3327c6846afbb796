using UnityEngine;
using Xunit;

/// <summary>J1, J2, J4, J5, J20, J21: the start as the host plays it.</summary>
public class StartTests
{
    [Fact]
    public void J1_BootLoadsTheTablesAndShowsTheLogin()
    {
        Start.Boot(Start.NewFolder());
        Assert.True(LoginScene.instance.login.activeSelf);
        Assert.Empty(Engine.Errors);
        Assert.Contains(101, GameData.player.ConvertAll(p => p.id));
        Assert.True(GameData.goods.ContainsKey(11001) && GameData.shop.ContainsKey(20201) && GameData.signMap.ContainsKey(70021));
        Assert.Equal(GameData.createRuleMap[1].FloorIds[0], GameData.FloorFirst[1]);
        Assert.Equal(10000, GameData.lotteryYFMax);
        Assert.Equal(1, AssetBundleManager.LightMap["light1"]);
        Assert.True(AssetBundleManager.modelMap.ContainsKey("block"));
    }

    [Fact]
    public void J2_FirstLoginMakesThePlayerAndASecondStartRestoresIt()
    {
        string dir = Start.NewFolder();
        Start.Boot(dir);
        Start.Login();
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(101, GameCache.user.role);
        Assert.Equal(11001, GameCache.roles[101].suit);
        Assert.Equal(new[] { 10001, 11001 }, GameCache.suitWing.ToArray());
        Assert.Equal(new[] { 30004, 30005, 30006 }, new System.Collections.Generic.List<int>(GameCache.items.Keys).ToArray());
        string id = GameCache.user.platformid;
        GameCache.user.Note = 4321;
        LocalServer.Instance.SetModel("User", GameCache.user);
        Application.Quit();

        Start.Boot(dir);
        Start.Login(tutorial: true);
        Assert.Equal(id, GameCache.user.platformid);
        Assert.Equal(4321, GameCache.user.Note);
        Assert.Equal(3, GameCache.items.Count);
        // A player who has not finished the tutorial goes to the run, in tutorial mode.
        Assert.Equal("run", Application.loadedLevelName);
        Assert.Equal(5, GameCache.FightType);
    }

    [Fact]
    public void J4_J5_LobbyShowsBalancesAndTheTipsPageStartsTheSignIn()
    {
        Start.Boot(Start.NewFolder());
        Start.Login();
        Assert.Equal(GameCache.user.Note.ToString(), Field<UnityEngine.UI.Text>(MainScene.Instance, "yinfu").text);
        GameTips tips = GameTips.instance;
        Assert.True(tips.gameObject.activeSelf);
        Assert.Null(SignManagerTest.instance);
        tips.Close();
        Engine.Run(5);
        Assert.False(tips.gameObject.activeSelf);
        Assert.True(SignManagerTest.instance.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J20_ASettingTurnedOffStaysOffAfterANewStart()
    {
        string dir = Start.NewFolder();
        Start.Boot(dir);
        Start.Login();
        UIRoot.Instance.Open((int)UIType.SetUpMusic);
        Engine.Run(2);
        SetupMusic.instance.Clickmusic();
        Assert.False(GameCache.MusicOn);
        Application.Quit();

        Start.Boot(dir);
        Assert.False(GameCache.MusicOn);
        Assert.True(GameCache.FXOn);
    }

    [Fact]
    public void J21_EscapeAsksForTheExitDialogAndItsAnswerQuits()
    {
        Start.Boot(Start.NewFolder());
        Start.Login();
        AndroidJavaObject.Calls.Clear();
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains(".ShowDialog(") && c.Contains("CloseCallBack"));
        Assert.False(Engine.QuitRequested);
        // The device answers by Unity's SendMessage to the object it was given.
        GameObject.Find(Object.FindObjectOfType<GameUI>().name).SendMessage("CloseCallBack", "1");
        Assert.True(Engine.QuitRequested);
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
    }
}
