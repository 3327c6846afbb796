using System;
using System.Collections.Generic;
using System.Linq;
using UCPay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J18, J19: real-money buys from the lobby's screens after a boot and a guest login. On a device the
/// Android boot copies the data out of the APK (jar:file:// streaming assets), which this machine has
/// not, so the game boots on the desktop platform and runs on Android from the lobby on: the taps reach
/// the billing stand-in, which never pays; the test completes an order itself through TimeTick.PayOver,
/// as the SDK's success callback would.
/// </summary>
public class PayTests
{
    static string Lobby()
    {
        string dir = Start.NewFolder();
        Start.Boot(dir);
        Start.Login();
        Start.Platform(RuntimePlatform.Android);
        PaySdk.Orders.Clear();
        return dir;
    }

    /// <summary>A lobby button opens its screen: the rows (or the screen) it shows.</summary>
    static T[] Open<T>(Action click) where T : Component
    {
        click();
        Engine.Run(3);
        return Object.FindObjectsOfType<T>();
    }

    static bool Reward(Component screen)
    {
        return screen.transform.Find("rewardBtn").gameObject.activeSelf;
    }

    static bool DoubleScore(FightReadyBuy row)
    {
        return row.transform.Find("nameTxt").GetComponent<Text>().text == "双倍积分";
    }

    static bool NewPlayerPack(FightReadyBuy row)
    {
        return row.transform.Find("nameTxt").GetComponent<Text>().text == "新手礼包";
    }

    static User Saved { get { return LocalServer.Instance.GetModel<User>("User"); } }

    static void PayLast()
    {
        TimeTick.instance.PayOver("207", PaySdk.Orders.Last()["app_pay_id"]);
        Engine.Run(3);
    }

    [Fact]
    public void J18_PayRowsPlaceUnpaidOrdersThatOnlyPayOverCredits()
    {
        string dir = Lobby();
        User u = GameCache.user;
        int candy = u.Candy, note = u.Note;
        Open<PayGrid>(MainScene.Instance.AddCandy)[0].Buy();
        Assert.Equal("36", PaySdk.Orders.Single()["amount"]);
        Assert.Equal("糖果x10", PaySdk.Orders[0]["product_name"]);
        Engine.Run(90);
        Assert.Equal(candy, u.Candy);
        Assert.Equal(0, u.payCount);

        PayLast();
        Assert.Equal(candy + 10, Saved.Candy);
        Assert.Equal(36, Saved.payCount);

        PayChild shop = Object.FindObjectOfType<PayChild>();
        Open<SpecialPayGrid>(shop.LBClick)[0].Buy();
        Assert.Equal(note, u.Note);
        PayLast();
        Assert.Equal(note + 1000, Saved.Note);
        Assert.Equal(candy + 15, Saved.Candy);
        Assert.Equal(42, Saved.payCount);
        Assert.Equal(8, Open<SpecialPayGrid>(shop.LBClick).Length);
        // The shop keeps only the rows on show, whatever the tabs switched before.
        Assert.Equal(8, RunTests.Field<List<GameObject>>(shop, "tejiaList").Count);
        shop.YFClick();
        shop.YBClick();
        Assert.Equal(GameData.pay.Values.Count(p => p.type == 2), RunTests.Field<List<GameObject>>(shop, "list").Count);
        Assert.Empty(Engine.Errors);

        Application.Quit();
        Start.Boot(dir);
        Start.Login();
        Assert.Equal(42, GameCache.user.payCount);
        Assert.Equal(new[] { 20101 }, GameCache.onceBuy);
    }

    [Fact]
    public void J19_FirstPayRewardUnlocksAfterAPaidOrderAndIsClaimedOnce()
    {
        Lobby();
        int note = GameCache.user.Note;
        FirstPayPanel panel = Open<FirstPayPanel>(MainScene.Instance.FirstPayPanel)[0];
        Assert.False(Reward(panel));
        Open<PayGrid>(MainScene.Instance.AddYinfu)[0].Buy();
        Assert.False(Reward(Open<FirstPayPanel>(MainScene.Instance.FirstPayPanel)[0]));

        PayLast();
        Assert.True(Reward(Open<FirstPayPanel>(MainScene.Instance.FirstPayPanel)[0]));
        Assert.False(Reward(Open<FirstPayChild>(MainScene.Instance.FirstPay)[0]));
        panel.RewardClick();
        panel.RewardClick();
        Assert.Equal(note + 11000, Saved.Note);
        Assert.Equal(28, GameCache.items[30010].Count);
        Assert.Equal(1, Saved.firstReward);

        // The gift pack (36 more paid): its suit 11005 is worn from the wardrobe.
        Open<PayGrid>(MainScene.Instance.AddCandy)[0].Buy();
        PayLast();
        FirstPayChild gift = Open<FirstPayChild>(MainScene.Instance.FirstPay)[0];
        Assert.True(Reward(gift));
        gift.RewardClick();
        PlayerChild wardrobe = Open<PlayerChild>(MainScene.Instance.PlayerClick)[0];
        wardrobe.rs.Focus(4); // role 101's fifth suit
        Engine.Run(1);
        Assert.Equal(11005, wardrobe.suit);
        Assert.Contains(wardrobe.GetComponentsInChildren<ModelInit>(), m => m.name.StartsWith("act_101_11005"));
        wardrobe.BackClick();
        Assert.Equal(11005, LocalServer.Instance.GetModel<Role>("Role_101").suit);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidBoostGivesDoubleScoreOnlyOncePaidNewPlayerPackIsSoldOnce()
    {
        string dir = Lobby();
        Open<FightReadyBuy>(MainScene.Instance.PlayClick).Single(DoubleScore).Buy();
        Assert.Equal("10", PaySdk.Orders.Single()["amount"]);
        Engine.Run(90);
        Assert.Equal(0, GameCache.user.doubleGold);

        PayLast();
        Assert.Equal(1, Saved.doubleGold);
        Assert.Equal(10, Saved.payCount);
        Assert.DoesNotContain(Object.FindObjectsOfType<FightReadyBuy>(), DoubleScore);

        int note = Saved.Note;
        Object.FindObjectsOfType<FightReadyBuy>().Single(NewPlayerPack).Buy();
        PayLast();
        Assert.Equal(note + 5000, Saved.Note);
        Assert.DoesNotContain(Object.FindObjectsOfType<FightReadyBuy>(), NewPlayerPack);
        Assert.Empty(Engine.Errors);

        Application.Quit();
        Start.Boot(dir);
        Start.Login();
        Assert.Empty(Open<FightReadyBuy>(MainScene.Instance.PlayClick).Where(r => NewPlayerPack(r) || DoubleScore(r)));
        Assert.Empty(Engine.Errors);
    }
}
