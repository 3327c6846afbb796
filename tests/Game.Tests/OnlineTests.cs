/*
 * Each test gets its own server on a free port and three empty player folders, because xUnit
 * builds a new instance per test and disposes it afterwards. The constructor points the game at
 * that server through GAME_SERVER_ADDRESS. Play restarts the game as one player, and the other
 * helpers open lobby screens and read labels, the server's recorded posts and the notices shown. A
 * post entry is a path, a space and a code, so tests check both which requests reached the server
 * and the code recorded for each.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J2, J4, J8, J15, J16, J17: the online jobs through the host's scenes and shipped views, against
/// the game server stand-in started here on a free loopback port. Each player is a data folder; the
/// test switches players by quitting and starting the game on the other folder.
/// </summary>
public class OnlineTests : IDisposable
{
    readonly GameServer server = new GameServer(GameServer.FreePort());
    readonly string amy = Start.NewFolder(), bob = Start.NewFolder(), carl = Start.NewFolder();

    public OnlineTests()
    {
        server.Start();
        // J15 changes this variable between starts so that one login misses the server.
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.Address);
    }

    public void Dispose()
    {
        server.Stop();
        // Cleared so that nothing later aims at this stopped server.
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
    }

    /// <summary>The player of that folder starts the game and logs in: the lobby.</summary>
    static User Play(string dir)
    {
        // Quitting first ends whichever player was running, so the boot starts from this folder's
        // saved state. The assert fails at once on any error logged during start or login.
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
        // The path is matched with a trailing space, so a path never matches a longer one that
        // merely begins with it.
        return server.Posts.Where(p => p.StartsWith(path + " ")).ToArray();
    }

    /// <summary>The notices (ImageShow) on screen, in the order shown.</summary>
    static string[] Tips()
    {
        return Object.FindObjectsOfType<TipImage>().Select(t => RunTests.Field<Image>(t, "icon").sprite.name).ToArray();
    }

    /// <summary>
    /// The first player asks the second, found among the add screen's recommendations; the second
    /// agrees in the inbox. Returns the second's id.
    /// </summary>
    static int Befriend(string asker, string friend)
    {
        // The friend starts first so they have a server id. The asker then picks that id among the
        // recommendations, and the friend agrees on the first request row found in the inbox.
        int id = Play(friend).id;
        Play(asker);
        Open<FriendsRankChild>(MainScene.Instance.FriendsClick).FriendAddOpen();
        Engine.Run(5);
        Object.FindObjectsOfType<FriendsAddGird>().First(g => g.dt.id == id).AddFriend();
        Play(friend);
        Open<FriendsRankChild>(MainScene.Instance.FriendsClick).MessgerOpen();
        Engine.Run(5);
        Object.FindObjectOfType<MessgerGird>().agree();
        return id;
    }

    /// <summary>The run goes on until its score passes the given one; then a death and the results.</summary>
    static int Score(int above)
    {
        RunTests.Ready();
        // The 20000-frame cap bounds the wait for the score to pass the given one.
        RunTests.Play(20000, () => FightState.instance.GamePoint > above);
        RunTests.Die().dead();
        return (int)FightState.instance.GamePoint;
    }

    /// <summary>A run from the lobby's play button and the pre-run screen.</summary>
    static int Run(int above)
    {
        MainScene.Instance.PlayClick();
        Engine.Run(2);
        Object.FindObjectOfType<FightReadyChild>().EnterFight();
        return Score(above);
    }

    static string[] Column<T>(string field) where T : Component
    {
        // Rows are ordered by their idTxt as strings, so with ten or more rows "10" would sort
        // before "2"; these tests show at most three.
        return Object.FindObjectsOfType<T>().OrderBy(r => Part<Text>(r, "idTxt").text).Select(r => Part<Text>(r, field).text).ToArray();
    }

    [Fact]
    public void J2_FirstLoginPostsOnceAndKeepsTheServerId()
    {
        int id = Play(amy).id;
        // A positive id shows that the server assigned one. The second start reuses it and posts
        // no second login.
        Assert.True(id > 0);
        Assert.Equal(id, Play(amy).id);
        Assert.Equal(new[] { "login 0" }, Posts("login"));
    }

    [Fact]
    public void J16_FriendsAddAgreeGiftOnceADayClaimAndDelete()
    {
        int b = Play(bob).id, a = Play(amy).id;
        FriendsRankChild ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        // Amy has no friends yet, and Bob, the only other player so far, is the recommendation
        // found.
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
        // The second gift on the same day is refused: the server records -2 for it, and a single
        // tip_10 notice shows.
        FreeOrPk.instance.FreeSet();
        Engine.Run(2);
        Assert.Equal(new[] { "sendFriend 0", "sendFriend -2" }, Posts("sendFriend"));
        Assert.Equal(new[] { "tip_10" }, Tips());

        Play(amy);
        int count = GameCache.items[30004].Count;
        ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        Assert.Equal(new[] { b }, ui.list.Keys);
        ui.MessgerOpen();
        Engine.Run(5);
        Object.FindObjectOfType<MessgerGiftGird>().Lingqu();
        Engine.Run(2);
        Assert.Equal(count + 1, GameCache.items[30004].Count);
        // Asking Bob again, now a friend, only shows a notice.
        ui.FriendAddOpen();
        FriendsAddPanel add = Object.FindObjectOfType<FriendsAddPanel>();
        // Bob's id is typed into the search field; since he is already a friend, the search only
        // shows tip_17.
        Part<InputField>(add, "searchIF").text = b.ToString();
        add.addSearch();
        Assert.Equal(new[] { "tip_17" }, Tips());
        ui.friendOpen();
        Engine.Run(5);
        ui.list[b].OpenPk();
        FreeOrPk.instance.DeleteFriend();
        // Deleting needs a confirmation; afterwards neither player lists the other.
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
        // This start never reached the server, so the 800 is put on the cached user and saved to
        // the local User model by hand.
        Play(bob).HighScore = 800;
        LocalServer.Instance.SetModel("User", GameCache.user);
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.Address);
        Play(bob);

        User me = Play(amy);
        int note = me.Note;
        RankChild rank = Open<RankChild>(MainScene.Instance.RankClick);
        // Amy's 0 ranks second, below Bob's 800.
        Assert.Equal("2", Part<Text>(rank, "myRank").text);
        RankGrid[] rows = Object.FindObjectsOfType<RankGrid>().OrderBy(r => Part<Text>(r, "idTxt").text).ToArray();
        Assert.Equal(new[] { "800", "0" }, rows.Select(r => Part<Text>(r, "scoreTxt").text));
        Assert.False(Part<Button>(rows[0], "lingqu").gameObject.activeSelf);
        // Only Amy's own row, rows[1], offers the claim button.
        Assert.True(Part<Button>(rows[1], "lingqu").gameObject.activeSelf);
        Assert.False(rank.paihang.activeSelf);
        rows[1].ClickLingqu();
        // The first claim opens the paihang panel; the second claim pays.
        Assert.True(rank.paihang.activeSelf);
        rows[1].ClickLingqu();
        // The reward is that of the first WorldrankList entry whose Ranking is at least 2, Amy's
        // rank.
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
        // Four tries make three posts, because the blank code never reaches the server. The used
        // and unknown codes come back as -2 and -1 and pay nothing, so notes rise by 1000 and
        // candy by 10 only once.
        Assert.Equal(new[] { "getGift 0", "getGift -2", "getGift -1" }, Posts("getGift"));
        Assert.Equal(new[] { "tip_14", "tip_16", "tip_15" }, Tips());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J4_LobbyInboxPollLightsTheFriendBadge()
    {
        int b = Play(bob).id;
        // With GameTips closed and five frames run, Bob's badge is off before Amy sends her
        // request.
        GameTips.instance.Close();
        Engine.Run(5);
        Assert.False(MainScene.Instance.friendTips.activeSelf);

        Play(amy);
        FriendsRankChild ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        ui.FriendAddOpen();
        Engine.Run(5);
        Object.FindObjectOfType<FriendsAddGird>().AddFriend();

        Play(bob);
        // No screen is opened after Bob's start: the lobby's poll alone lights the badge.
        Assert.True(MainScene.Instance.friendTips.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_RunScoresReachTheServerAndTheWorldRankShowsEachPlayersBest()
    {
        Assert.Equal(3, new[] { Play(amy).name, Play(bob).name, Play(carl).name }.Distinct().Count());
        Play(bob);
        int b = Run(100);
        Play(amy);
        // Amy must beat Bob's score by more than 100, so her row leads the rank.
        int a = Run(b + 100);
        Play(carl);
        RankChild rank = Open<RankChild>(MainScene.Instance.RankClick);
        Assert.Equal("3", Part<Text>(rank, "myRank").text);
        // Carl never ran, so he shows 0 in third place; each of the two runs posted one fightOver.
        Assert.Equal(new[] { a + "", b + "", "0" }, Column<RankGrid>("scoreTxt"));
        Assert.Equal(new[] { "fightOver 0", "fightOver 0" }, Posts("fightOver"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J8_APkResultReachesTheFriendsInboxWhoseRowStartsTheReturnMatch()
    {
        Play(bob);
        // Bob runs before any friendship exists, which gives him a score for the friends' rank.
        int b = Run(100);
        int bobId = Befriend(amy, bob);
        Befriend(carl, bob);
        string name = Play(amy).name;
        Open<FriendsRankChild>(MainScene.Instance.FriendsClick).list[bobId].OpenPk();
        // PK starts a match against Bob, and Amy's score must top his by more than 100.
        FreeOrPk.instance.PK();
        Engine.Run(3);
        int a = Score(b + 100);

        Play(bob);
        FriendsRankChild ui = Open<FriendsRankChild>(MainScene.Instance.FriendsClick);
        // Bob's own row (rank 1, between his friends) is left out of the list; his score is on top.
        Assert.Equal(new[] { "0", "2" }, Column<FriendsRankGird>("idTxt"));
        Assert.Equal(new[] { a + "", "0" }, Column<FriendsRankGird>("scoreTxt"));
        Assert.Equal(b + "", RunTests.Field<Text>(ui, "myScore").text);
        // The lobby's poll has read the inbox already; the row shows, once, on each open.
        ui.MessgerOpen();
        Engine.Run(5);
        ui.MessgerOpen();
        Engine.Run(5);
        PKGird row = Object.FindObjectsOfType<PKGird>().Single(r => r.gameObject.activeSelf);
        Assert.Equal(name, RunTests.Field<Text>(row, "name").text);
        Assert.True(RunTests.Field<Image[]>(row, "head")[0].gameObject.activeSelf);
        // Accepting the result loads the Run scene with Amy as the friend fought.
        row.AgreePk();
        Engine.Run(3);
        Assert.Equal("Run", Application.loadedLevelName);
        Assert.Equal(name, GameCache.Fight_Friend.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J16_ClaimAllCreditsEachPresentOnce()
    {
        int bobId = Befriend(amy, bob);
        Befriend(carl, bob);
        foreach (string sender in new[] { amy, carl })
        {
            Play(sender);
            Open<FriendsRankChild>(MainScene.Instance.FriendsClick).list[bobId].OpenPk();
            FreeOrPk.instance.FreeSet();
            Engine.Run(2);
        }
        Play(bob);
        int count = GameCache.items[30004].Count;
        Open<FriendsRankChild>(MainScene.Instance.FriendsClick).MessgerOpen();
        Engine.Run(5);
        Assert.Equal(2, Messgerpanel.instance.giftList.Count);
        // The argument -1 claims every gift in the list at once. Each gift credits one item 30004
        // and posts one getPresent.
        Messgerpanel.instance.canlingqu(-1);
        Engine.Run(2);
        Assert.Equal(count + 2, GameCache.items[30004].Count);
        Assert.Empty(Messgerpanel.instance.giftList);
        Assert.Equal(new[] { "getPresent 0", "getPresent 0" }, Posts("getPresent"));
        Assert.Empty(Engine.Errors);
    }
}
