using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The online jobs against the game server stand-in, started here on a free loopback port with
/// GAME_SERVER_ADDRESS pointing at it.
/// </summary>
public class OnlineTests : IDisposable
{
    readonly GameServer server = new GameServer(GameServer.FreePort());
    readonly string dir = Start.NewFolder();

    public OnlineTests()
    {
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.Address);
        Boot();
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary>A start with the list rows the screens load (views built here until they ship).</summary>
    void Boot()
    {
        Start.Fresh(dir);
        string views = Path.Combine(dir, "Assets", "Resources", "UIPrefab");
        Directory.CreateDirectory(views);
        foreach (string v in new[] { "RankGrid", "FriendsRankGird", "FriendsAddGird", "AgreeGrid", "MessgerGiftGird" })
            File.WriteAllText(Path.Combine(views, v + ".txt"), v + " " + v);
        Engine.Configure(Path.Combine(dir, "Assets"), dir, RuntimePlatform.LinuxPlayer);
        Engine.Spawn("Game TimeTick LocalServer NetWait MissionManager ImageShow TipMessage");
        MissionManager.instance = Object.FindObjectOfType<MissionManager>();
        Engine.Frame();
    }

    static User Login(string platformid, string name, int score)
    {
        As(new User { platformid = platformid, name = name, head = 1, HighScore = score, nextrankTime = DateTime.Now.ToString() });
        TimeTick.instance.SaveToServer(null);
        Engine.Run(2);
        return GameCache.user;
    }

    /// <summary>The game as that player's device would have it.</summary>
    static void As(User u)
    {
        GameCache.user = u;
        GameCache.friends.Clear();
        GameCache.send.Clear();
    }

    static T Part<T>(Component screen, string field) where T : Component
    {
        return screen.transform.Find(field).GetComponent<T>();
    }

    string[] Posts(string path)
    {
        return server.Posts.Where(p => p.StartsWith(path + " ")).ToArray();
    }

    [Fact]
    public void FirstLoginPostsOnceAndKeepsTheServerId()
    {
        Engine.Spawn("Login LoginScene")[0].GetComponent<LoginScene>().RandLogin();
        Engine.Run(2);
        int id = GameCache.user.id;
        Assert.True(id > 0);
        Application.Quit();

        Boot();
        Engine.Spawn("Login LoginScene")[0].GetComponent<LoginScene>().RandLogin();
        Engine.Run(2);
        Assert.Equal(id, GameCache.user.id);
        Assert.Equal(new[] { "login 0" }, server.Posts);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FriendsAddAgreeGiftOnceADayClaimAndDelete()
    {
        User bob = Login("b", "bob", 300), amy = Login("a", "amy", 500);
        FriendsRankChild ui = Engine.Spawn("UI_9 FriendsRankChild")[0].GetComponent<FriendsRankChild>();
        ui.Open();
        Engine.Run(3);
        Assert.True(ui.transform.Find("noFriends").gameObject.activeSelf);
        ui.FriendAddOpen();
        Engine.Run(3);
        FriendsAddGird found = Object.FindObjectOfType<FriendsAddGird>();
        Assert.Equal(bob.id, found.dt.id);
        found.AddFriend();

        As(bob);
        AgreePanel agree = Engine.Spawn("Agree AgreePanel")[0].GetComponent<AgreePanel>();
        agree.open();
        Engine.Run(2);
        Object.FindObjectOfType<AgreeGrid>().agree();
        ui.Open();
        Engine.Run(4);
        Assert.True(ui.list.ContainsKey(amy.id));
        ui.list[amy.id].OpenPk();
        FreeOrPk.instance.FreeSet();
        FreeOrPk.instance.FreeSet();
        Engine.Run(2);
        Assert.Equal(new[] { "sendFriend 0", "sendFriend -2" }, Posts("sendFriend"));

        As(amy);
        ui.MessgerOpen();
        Engine.Run(3);
        Object.FindObjectOfType<MessgerGiftGird>().Lingqu();
        Engine.Run(2);
        Assert.Equal(1, GameCache.items[30004].Count);
        ui.Open();
        Engine.Run(4);
        Assert.True(ui.list.ContainsKey(bob.id));
        ui.list[bob.id].OpenPk();
        FreeOrPk.instance.Yes();
        ui.Open();
        Engine.Run(4);
        Assert.Empty(ui.list);
        Assert.True(ui.transform.Find("noFriends").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WorldRankByScoreAndTheRankRewardOnceADay()
    {
        Login("b", "bob", 800);
        User amy = Login("a", "amy", 500);
        GameData.item[30007] = new Item { id = 30007, name = "note" };
        for (int i = 0; i < 4; i++)
            GameData.WorldrankList.Add(new RankingAward { id = i, Ranking = i, rewardID = 30007, reward = 100 * i });
        Engine.Spawn("Reward RewardPanel");
        RankChild rank = Engine.Spawn("UI_1 RankChild")[0].GetComponent<RankChild>();
        rank.Open();
        Engine.Run(4);
        Assert.Equal("2", Part<Text>(rank, "myRank").text);
        RankGrid[] rows = Object.FindObjectsOfType<RankGrid>().OrderBy(r => Part<Text>(r, "idTxt").text).ToArray();
        Assert.Equal(new[] { "bob", "amy" }, rows.Select(r => Part<Text>(r, "nameTxt").text));
        Assert.True(Part<Button>(rows[1], "lingqu").gameObject.activeSelf);
        Assert.False(Part<Button>(rows[0], "lingqu").gameObject.activeSelf);
        rows[1].ClickLingqu();
        rows[1].ClickLingqu();
        Assert.Equal(200, amy.Note);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GiftCodePaysOnceAndRefusesUsedUnknownAndEmptyCodes()
    {
        User amy = Login("a", "amy", 500);
        GiftCode gift = Engine.Spawn("UI_13 GiftCode")[0].GetComponent<GiftCode>();
        gift.Open();
        foreach (string code in new[] { "WELCOME", "WELCOME", "NOSUCH", " " })
        {
            Part<InputField>(gift, "inputText").text = code;
            gift.Lingqu();
            Engine.Run(2);
        }
        Assert.Equal(1000, amy.Note);
        Assert.Equal(10, amy.Candy);
        Assert.Equal(new[] { "getGift 0", "getGift -2", "getGift -1" }, Posts("getGift"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LobbyInboxPollLightsTheFriendBadge()
    {
        User bob = Login("b", "bob", 300), amy = Login("a", "amy", 500);
        As(bob);
        bob.role = 101;
        bob.wing = 10001;
        bob.nextSignTime = DateTime.Now.AddDays(1).ToString();
        GameCache.roles[101] = new Role { roleId = 101, suit = 11001 };
        PlayerPrefs.SetString("Tips", "seen");
        ABLoader.path = dir + "/";
        Directory.CreateDirectory(dir + "/model");
        File.WriteAllText(dir + "/model/act_101_11001.a_mod", "act_101_11001 ModelInit");
        File.WriteAllText(dir + "/model/10001.a_mod", "10001");
        MainScene main = Engine.Spawn("Main MainScene")[0].GetComponent<MainScene>();
        Engine.Run(2);
        Assert.False(main.friendTips.activeSelf);

        As(amy);
        AddFriendPanel add = Engine.Spawn("Add AddFriendPanel")[0].GetComponent<AddFriendPanel>();
        Part<InputField>(add, "searchIF").text = bob.id.ToString();
        add.addSearch();
        As(bob);
        Engine.Run(61 * 30, () => main.friendTips.activeSelf);
        Assert.True(main.friendTips.activeSelf);
        Assert.Equal(2, Posts("getFriendMessage").Length);
        Assert.Empty(Engine.Errors);
    }
}
