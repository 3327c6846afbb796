/*
 * Each test boots the game on a data folder and logs in as a guest. It then calls a lobby screen's
 * handlers directly and checks the cache, the models saved through LocalServer and the toasts on
 * screen. Engine.Run advances frames so screens can build and reels can stop. Quitting and logging
 * in again on the same folder separates what was saved from what was only cached. Each test ends
 * by requiring Engine.Errors to be empty, so an error logged anywhere in the flow fails it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lobby's local screens (J6, J10, J11, J12, J14), each opened from its MainScene button after
/// a boot and a guest login, their actions called as the screen's buttons call them.
/// </summary>
public class LobbyTests
{
    /// <summary>
    /// Boots on the given folder, logs in, then runs five frames so the scene switch can finish.
    /// The assert stops the test at once if login did not reach the main scene. After
    /// Application.Quit, calling it again on the same folder restarts from what that folder holds.
    /// </summary>
    static void Login(string dir)
    {
        Start.Boot(dir);
        Start.Login();
        Engine.Run(5);
        Assert.Equal("main", Application.loadedLevelName);
    }

    /// <summary>The toasts ImageShow has shown, by their picture (Sprite/tip_N).</summary>
    static string[] Toasts()
    {
        return Object.FindObjectsOfType<TipImage>().Select(t => t.transform.FindChild("icon").GetComponent<Image>().sprite.name).ToArray();
    }

    static string Text(Component screen, string name)
    {
        return screen.transform.FindChild(name).GetComponent<Text>().text;
    }

    /// <summary>What the player has of a reward code: notes, candy or an item's count.</summary>
    static int Have(int code)
    {
        // Notes and candy are balances on the user, not items, so codes 30007 and 30008 read those
        // fields. Any other code counts the held item, or 0 when none is held, so a prize never
        // held before still compares.
        if (code == 30007) return GameCache.user.Note;
        if (code == 30008) return GameCache.user.Candy;
        return GameCache.items.ContainsKey(code) ? GameCache.items[code].Count : 0;
    }

    [Fact]
    public void J10_SuitBoughtWithNotesIsOwnedWornAndKeptShortOfNotesChangesNothing()
    {
        string dir = Start.NewFolder();
        Login(dir);
        // This leaves exactly 10 notes after buying 11003; 11004 is dearer, so that balance cannot
        // pay for it.
        GameCache.user.Note = GameData.goods[11003].price + 10;
        MainScene.Instance.PlayerClick();
        Engine.Run(2);
        PlayerChild wardrobe = PlayerChild.instance;
        // Role 101's suits in the scroll: 11001, 11002, 11003 (notes), 11004 (notes, dearer).
        wardrobe.rs.Focus(2);
        Engine.Run(1);
        Assert.Equal(11003, BuyGrid.instance.code);
        Assert.Equal(11003, wardrobe.suit);
        BuyGrid.instance.Buy();
        Assert.Equal(10, GameCache.user.Note);
        Assert.Contains(11003, GameCache.suitWing);
        Assert.Equal(new[] { "tip_0" }, Toasts());

        wardrobe.rs.Focus(3);
        Engine.Run(1);
        BuyGrid.instance.Buy();
        // A refused buy shows tip_1 and leaves both the notes and the owned suits unchanged.
        Assert.Equal("tip_1", Toasts().Last());
        Assert.Equal(10, GameCache.user.Note);
        Assert.DoesNotContain(11004, GameCache.suitWing);

        wardrobe.rs.Focus(2);
        Engine.Run(1);
        wardrobe.BackClick();
        Assert.False(wardrobe.gameObject.activeSelf);
        Assert.Equal(11003, GameCache.roles[101].suit);
        Assert.Empty(Engine.Errors);
        // Quitting and logging in on the same folder shows that the purchase, the worn suit and
        // the balance were saved, not only cached. The lobby's model is named after the role and
        // the suit.
        Application.Quit();

        Login(dir);
        Assert.Equal(11003, GameCache.roles[101].suit);
        Assert.Contains(Object.FindObjectsOfType<ModelInit>(), m => m.name.StartsWith("act_101_11003"));
        Assert.Equal(10, GameCache.user.Note);
        // The wardrobe opens on the suit worn, its price panel too.
        MainScene.Instance.PlayerClick();
        Engine.Run(2);
        Assert.Equal(11003, BuyGrid.instance.code);
        Assert.Empty(Engine.Errors);
        Application.Quit();

        // Role 102 worn: the wardrobe opens with its one suit alone in the scroll, which a drag
        // leaves as it is, the choose mark too (shown, as a drag on a longer list ends); an empty
        // list opens too.
        Login(dir);
        // Role 102 is added to the cache only, not saved, and made the current role before the
        // wardrobe opens.
        GameCache.roles.Add(102, new Role { roleId = 102, suit = 12001 });
        GameCache.user.role = 102;
        MainScene.Instance.PlayerClick();
        Engine.Run(2);
        wardrobe = PlayerChild.instance;
        Assert.Equal(12001, wardrobe.suit);
        wardrobe.choose.SetActive(true);
        // The event-system argument is ignored by this constructor, so null is enough for the drag
        // calls.
        var drag = new UnityEngine.EventSystems.PointerEventData(null);
        wardrobe.rs.OnBeginDrag(drag);
        wardrobe.rs.OnDrag(drag);
        wardrobe.rs.OnEndDrag(drag);
        Assert.True(wardrobe.choose.activeSelf);
        wardrobe.rs.Open(new GameObject[0], null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J11_FragmentsCostTwoCandyEachAnInstrumentMadeOfThemShowsItsBonus()
    {
        Login(Start.NewFolder());
        Instruments violin = GameData.musicMap[75002]; // type 1: score bonus of zynumber / 100 %
        // Fragments cost two candy each. With a number of 10 this gives 21 candy; buying 10
        // fragments leaves 1, too little for another.
        GameCache.user.Candy = violin.number * 2 + 1;
        MainScene.Instance.MusicClick();
        Engine.Run(2);
        InstrumentsChild music = InstrumentsChild.instance;
        music.OpenBuy();
        InstrumentsBuyGird buy = InstrumentsBuyGird.instance;
        // The order starts at one, so number − 1 taps of Add make it exactly violin.number
        // fragments, as the count of item 30010 below confirms.
        for (int i = 1; i < violin.number; i++) buy.Add();
        buy.BuySuiPian();
        Assert.Equal(1, GameCache.user.Candy);
        Assert.Equal(violin.number, GameCache.items[30010].Count);
        buy.BuySuiPian();
        Assert.Equal("tip_9", Toasts().Last());
        Assert.Equal(violin.number, GameCache.items[30010].Count);

        InstrumentsGird tile = music.pageimages[0].GetComponent<InstrumentsGird>();
        Assert.False(tile.musicParent.activeInHierarchy);
        tile.Click();
        MusicDes panel = tile.musicParent.GetComponent<MusicDes>();
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Equal(violin.name, panel.Name.text);
        Assert.Equal("/" + violin.number, Text(panel, "tallSuiPian"));
        panel.TogetherItem();
        Assert.True(panel.transform.FindChild("yihecheng").gameObject.activeSelf);
        // Making the violin spends the fragments it needs, here every one held. It adds one violin
        // both to the cache and to the saved Item_75002 model.
        Assert.Equal(0, GameCache.items[30010].Count);
        Assert.Equal(1, GameCache.items[75002].Count);
        Assert.Equal(1, LocalServer.Instance.GetModel<UserItem>("Item_75002").Count);
        Engine.Run(1);
        // The label is the violin's zynumber / 100 followed by %; for example, a zynumber of 500
        // shows 5%.
        Assert.Equal(violin.zynumber / 100 + "%", music.jifenText.text);
        music.BackClick();

        MainScene.Instance.PlayClick();
        Engine.Run(2);
        // The pre-run label adds the worn suit's goods number / 100 to the violin's bonus; for
        // example, 5 and 3 give 8%.
        int suit = GameData.goods[GameCache.roles[101].suit].number / 100;
        Assert.Equal("总积分加成" + (violin.zynumber / 100 + suit) + "%", Text(Object.FindObjectOfType<FightReadyChild>(), "jiacheng0"));

        // 30 more fragments make the flute (15) with enough left for another: it is reported made
        // once, and the violin, no longer the last item, still shows made.
        Start.Platform(RuntimePlatform.Android);
        // 60 candy pays for 30 fragments at two each; 29 taps of Add on top of the starting one
        // make 30.
        GameCache.user.Candy = 60;
        MainScene.Instance.MusicClick();
        Engine.Run(2);
        music.OpenBuy();
        for (int i = 1; i < 30; i++) buy.Add();
        buy.BuySuiPian();
        music.pageimages[2].GetComponent<InstrumentsGird>().Click();
        AndroidJavaObject.Calls.Clear();
        panel.TogetherItem();
        Assert.Single(AndroidJavaObject.Calls, c => c.Contains(".gainItems("));
        // 30 bought minus the flute's 15 leaves 15, enough for a second flute, yet only one
        // gainItems call was made.
        Assert.Equal(15, GameCache.items[30010].Count);
        tile.Click();
        Assert.True(panel.transform.FindChild("yihecheng").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J12_DrawSpendsTheTicketThenCandyAddsAPrizeFromTheTableNoCandyNoDraw()
    {
        Login(Start.NewFolder());
        // One free ticket and one candy: the first draw spends the ticket, the second spends the
        // candy, which is why candyCost runs 0 then 1.
        GameCache.user.LotteryCount = 1;
        GameCache.user.Candy = 1;
        MainScene.Instance.RewardClick();
        Engine.Run(2);
        CJChild lottery = Object.FindObjectOfType<CJChild>();
        Button one = lottery.transform.FindChild("one").GetComponent<Button>();
        int[] codes = GameData.lotteryYF.Select(l => l.itemId).Distinct().ToArray();
        foreach (int candyCost in new[] { 0, 1 })
        {
            var before = codes.ToDictionary(c => c, Have);
            lottery.oneClick(0);
            Assert.Equal(0, GameCache.user.LotteryCount);
            Engine.Run(1000, () => one.interactable); // the reel spins and stops on the prize
            Assert.True(one.interactable);
            // Tool.nowData holds the last draw's prizes, exactly one here. It must match a
            // lotteryYF row by both code and count.
            RewardDTO prize = Tool.nowData.Single();
            Assert.Contains(GameData.lotteryYF, l => l.itemId == prize.code && l.count == prize.count);
            // Each code moves only by the prize and, for candy (30008), by the draw's cost. For
            // example, a prize of 5 candy on the candy draw leaves candy up by 4.
            foreach (int c in codes)
                Assert.Equal(before[c] + (c == prize.code ? prize.count : 0) - (c == 30008 ? candyCost : 0), Have(c));
        }

        GameCache.user.Candy = 0;
        // Kept so that a refused draw can be shown, by reference, not to replace nowData.
        RewardDTO[] last = Tool.nowData;
        var held = codes.ToDictionary(c => c, Have);
        lottery.oneClick(0);
        Assert.Equal("tip_9", Toasts().Last());
        Assert.Same(last, Tool.nowData);
        Assert.All(codes, c => Assert.Equal(held[c], Have(c)));
        Assert.True(one.interactable);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J14_SignInPaysTheDaysRewardOnceUntilTheNextMidnightAndMarksOnlyThatDayReceived()
    {
        Login(Start.NewFolder());
        MainScene.Instance.SignClick();
        Engine.Run(2);
        System.Func<int[]> received = () => Object.FindObjectsOfType<signGirds>().Where(d => d.alreadyReceive.gameObject.activeSelf).Select(d => d.id).ToArray();
        Assert.Equal(7, Object.FindObjectsOfType<signGirds>().Length);
        Assert.Empty(received());
        Sign day1 = GameData.signMap[70001]; // 500 notes
        SignManagerTest.instance.ClickSign();
        Assert.Equal(new[] { 70001 }, received());
        Assert.Equal(day1.number, GameCache.user.Note);
        Assert.Equal(1, GameCache.user.signCount);
        // The next sign time is stored as a string and parsed here. It must be tomorrow at
        // midnight and equal the copy saved in the User model.
        Assert.Equal(System.DateTime.Today.AddDays(1), System.Convert.ToDateTime(GameCache.user.nextSignTime));
        Assert.Equal(GameCache.user.nextSignTime, LocalServer.Instance.GetModel<User>("User").nextSignTime);

        SignManagerTest.instance.ClickSign();
        Assert.Equal("tip_7", Toasts().Last());
        Assert.Equal(day1.number, GameCache.user.Note);
        Assert.Equal(1, GameCache.user.signCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J6_BoostBoughtWithNotesIsOwnedAndShownEnterFightAsksForANormalRun()
    {
        Login(Start.NewFolder());
        Shop shoe = GameData.shop[20203]; // type 1: paid in notes
        GameCache.user.Note = shoe.price;
        MainScene.Instance.PlayClick();
        Engine.Run(2);
        FightReadyChild ready = Object.FindObjectOfType<FightReadyChild>();
        FightReadyBuy row = ready.GetComponentsInChildren<FightReadyBuy>().Single(b => Text(b, "nameTxt") == GameData.item[shoe.objId].name);
        row.Buy();
        Assert.Equal(0, GameCache.user.Note);
        Assert.Equal(1, GameCache.items[shoe.objId].Count);
        Assert.Equal(1, LocalServer.Instance.GetModel<UserItem>("Item_" + shoe.objId).Count);
        Assert.Equal("已拥有：1", Text(row, "count"));

        string asked = null;
        int fightType = 0;
        // Replacing the scene loader stops the run scene from loading. It records the scene name
        // and the FightType at the moment of the request.
        Engine.SceneLoader = name => { asked = name; fightType = GameCache.FightType; };
        // 3 is set beforehand, so finding 1 at load time shows that EnterFight sets the normal-run
        // type itself.
        GameCache.FightType = 3;
        ready.EnterFight();
        Engine.Frame();
        Assert.Equal("run", asked);
        Assert.Equal(1, fightType);
        Assert.Empty(Engine.Errors);
    }
}
