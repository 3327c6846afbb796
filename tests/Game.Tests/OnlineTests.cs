using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J2, J4, J15, J16, J17: the online jobs through the host's scenes and shipped views, against the
/// game server stand-in started here on a free loopback port. Each player is a data folder; the
/// test switches players by quitting and starting the game on the other folder.
/// </summary>
public class OnlineTests : IDisposable
{
    readonly GameServer server = new GameServer(GameServer.FreePort());
    readonly string amy = Start.NewFolder(), bob = Start.NewFolder();

    public OnlineTests()
    {
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.Address);
    }

    public void Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
    }

    /// <summary>The player of that folder starts the game and logs in: the lobby.</summary>
    static User Play(string dir)
    {
        Application.Quit();
        Start.Boot(dir);
        Start.Login();
        Assert.Empty(Engine.Errors);
        return GameCache.user;
    }

    /// <summary>A lobby button opens its screen.</summary>
    static T Open<T>(Action click) where T : Component
    {
        click();
        Engine.Run(5);
        return Object.FindObjectOfType<T>();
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
    public void J2_FirstLoginPostsOnceAndKeepsTheServerId()
    {
        int id = Play(amy).id;
        Assert.True(id > 0);
        Assert.Equal(id, Play(amy).id);
        Assert.Equal(new[] { "login 0" }, Posts("login"));
    }

    [Fact]
    public void J16_FriendsAddAgreeGiftOnceADayClaimAndDelete()
    {
        int b = Play(bob).id, a = Play(amy).id;
        FriendsRankChild ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        Assert.Empty(ui.list);
        ui.FriendAddOpen();
        Engine.Run(5);
        FriendsAddGird found = Object.FindObjectOfType<FriendsAddGird>();
        Assert.Equal(b, found.dt.id);
        found.AddFriend();

        Play(bob);
        ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        ui.MessgerOpen();
        Engine.Run(5);
        Object.FindObjectOfType<MessgerGird>().agree();
        ui.friendOpen();
        Engine.Run(5);
        ui.list[a].OpenPk();
        FreeOrPk.instance.FreeSet();
        FreeOrPk.instance.FreeSet();
        Engine.Run(2);
        Assert.Equal(new[] { "sendFriend 0", "sendFriend -2" }, Posts("sendFriend"));

        Play(amy);
        int count = GameCache.items[30004].Count;
        ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        Assert.Equal(new[] { b }, ui.list.Keys);
        ui.MessgerOpen();
        Engine.Run(5);
        Object.FindObjectOfType<MessgerGiftGird>().Lingqu();
        Engine.Run(2);
        Assert.Equal(count + 1, GameCache.items[30004].Count);
        ui.friendOpen();
        Engine.Run(5);
        ui.list[b].OpenPk();
        FreeOrPk.instance.DeleteFriend();
        FreeOrPk.instance.Yes();
        Assert.Empty(ui.list);
        Play(bob);
        ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        Assert.Empty(ui.list);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_WorldRankByHighScoreAndTheRankRewardOnceADay()
    {
        Play(amy);
        // Bob's first login does not reach the server; his run's record goes up with his next login.
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "http://127.0.0.1:9/");
        Play(bob).HighScore = 800;
        LocalServer.Instance.SetModel("User", GameCache.user);
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.Address);
        Play(bob);

        User me = Play(amy);
        int note = me.Note;
        RankChild rank = Open<RankChild>(MainScene.Instance.RankClick);
        Assert.Equal("2", Part<Text>(rank, "myRank").text);
        RankGrid[] rows = Object.FindObjectsOfType<RankGrid>().OrderBy(r => Part<Text>(r, "idTxt").text).ToArray();
        Assert.Equal(new[] { "800", "0" }, rows.Select(r => Part<Text>(r, "scoreTxt").text));
        Assert.False(Part<Button>(rows[0], "lingqu").gameObject.activeSelf);
        Assert.True(Part<Button>(rows[1], "lingqu").gameObject.activeSelf);
        rows[1].ClickLingqu();
        rows[1].ClickLingqu();
        Assert.Equal(note + GameData.WorldrankList.First(w => w.Ranking >= 2).reward, me.Note);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J17_GiftCodePaysOnceAndRefusesUsedUnknownAndEmptyCodes()
    {
        User me = Play(amy);
        int note = me.Note, candy = me.Candy;
        GiftCode gift = Open<GiftCode>(MainScene.Instance.Gift);
        foreach (string code in new[] { "WELCOME", "WELCOME", "NOSUCH", " " })
        {
            Part<InputField>(gift, "inputText").text = code;
            gift.Lingqu();
            Engine.Run(2);
        }
        Assert.Equal(note + 1000, me.Note);
        Assert.Equal(candy + 10, me.Candy);
        Assert.Equal(new[] { "getGift 0", "getGift -2", "getGift -1" }, Posts("getGift"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J4_LobbyInboxPollLightsTheFriendBadge()
    {
        int b = Play(bob).id;
        GameTips.instance.Close();
        Engine.Run(5);
        Assert.False(MainScene.Instance.friendTips.activeSelf);

        Play(amy);
        FriendsRankChild ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        ui.FriendAddOpen();
        Engine.Run(5);
        Object.FindObjectOfType<FriendsAddGird>().AddFriend();

        Play(bob);
        Assert.True(MainScene.Instance.friendTips.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
