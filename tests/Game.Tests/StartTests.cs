using System.Collections.Generic;
using System.IO;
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
        // A scene whose model bundle is missing registers nothing.
        ABLoader.LoadSceneModel(LoginScene.instance, "scene_9");

        // The boot scene loaded again in the same session shows the login without loading twice.
        Application.LoadLevel(Scenes.Boot);
        Engine.Run(100);
        Assert.True(LoginScene.instance.login.activeSelf);
        Assert.Empty(Engine.Errors);

        // A first launch on iOS copies the bundled files from StreamingAssets, then loads; the
        // list names one file the build lacks, which ends the copy and goes on to loading.
        string dir = Start.NewFolder(), data = Path.Combine(dir, "Assets"), from = Path.Combine(Start.Repo, "Export/GameAssetBundle/Android");
        var names = new List<string>();
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string name = Path.GetRelativePath(from, file).Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, "StreamingAssets", name)));
            File.Copy(file, Path.Combine(data, "StreamingAssets", name));
            names.Add(name);
        }
        names.Add("xml/missing.a_xml");
        File.WriteAllText(Path.Combine(data, "StreamingAssets/VersionList.txt"), JsonProcess.encode(names.ConvertAll(n => new VersionData { name = n, version = "1" })));
        Directory.CreateSymbolicLink(Path.Combine(data, "Resources"), Path.Combine(Start.Repo, "Assets/Resources"));
        bool landscape = Screen.width > Screen.height;
        Screen.orientation = ScreenOrientation.Portrait;

        Start.Fresh(Path.Combine(dir, "player"), RuntimePlatform.IPhonePlayer);
        Engine.Configure(data, Path.Combine(dir, "player"), RuntimePlatform.IPhonePlayer);
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadFirstScene(Scenes.Boot);
        TimeTick.instance.checkPack = false; // no update check against the download server
        Engine.Run(600, () => LoginScene.instance.login.activeSelf);
        Assert.True(LoginScene.instance.login.activeSelf);
        Assert.True(File.Exists(Path.Combine(dir, "player/xml/shop.a_xml")));
        Assert.True(GameData.shop.ContainsKey(20201));
        // A device that reports portrait while wider than high is asked to turn to portrait.
        Assert.True(landscape && Screen.autorotateToPortrait && !Screen.autorotateToLandscapeLeft);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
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
        Assert.Equal(new[] { 30004, 30005, 30006 }, new List<int>(GameCache.items.Keys).ToArray());
        // The game's clock goes on from the time the login set.
        System.DateTime time = TimeTick.GameTime;
        for (int i = 0; i < 50 && TimeTick.GameTime == time; i++)
            System.Threading.Thread.Sleep(100);
        Assert.True(TimeTick.GameTime > time);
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
