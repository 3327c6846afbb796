using UCPay;
using UnityEngine;
using Xunit;

/// <summary>
/// J18, J19: real-money buys on Android place an order with the billing stand-in, which never pays;
/// the test completes an order itself through TimeTick.PayOver, as the SDK's success callback would.
/// </summary>
public class PayTests
{
    /// <summary>A new start on Android with TimeTick, LocalServer, ImageShow, a new player and a note pack.</summary>
    static void Boot()
    {
        Start.Fresh(Start.NewFolder(), RuntimePlatform.Android);
        PaySdk.Orders.Clear();
        Engine.Spawn("TimeTick TimeTick", "LocalServer LocalServer", "ImageShow ImageShow");
        Engine.Frame();
        GameCache.user = new User();
        GameData.pay[20001] = new Pay { id = 20001, name = "音符", price = 6, count = 6000, type = 1 };
    }

    static T[] Shown<T>(Component ui) where T : Component
    {
        Engine.Frame();
        return ui.GetComponentsInChildren<T>();
    }

    static User Saved { get { return LocalServer.Instance.GetModel<User>("User"); } }

    static void PayLast()
    {
        TimeTick.instance.PayOver("207", PaySdk.Orders[PaySdk.Orders.Count - 1]["app_pay_id"]);
    }

    [Fact]
    public void PayRowsPlaceUnpaidOrdersThatOnlyPayOverCredits()
    {
        Boot();
        GameData.sp[20101] = new Tejia { id = 20101, name = "音符,蘑菇,滑板", jiangli = "30007,30008,30010", number = "100,2,1", jiage = 12, xianjia = 6 };
        PayChild shop = Engine.Spawn("UI_5 PayChild")[0].GetComponent<PayChild>();
        shop.Open(1);
        Shown<PayGrid>(shop)[0].Buy();
        Assert.Single(PaySdk.Orders);
        Assert.Equal("6", PaySdk.Orders[0]["amount"]);
        Assert.Equal("音符", PaySdk.Orders[0]["product_name"]);
        Engine.Run(90);
        Assert.Equal(0, GameCache.user.Note + GameCache.user.payCount);

        PayLast();
        Assert.Equal(6000, Saved.Note);
        Assert.Equal(6, Saved.payCount);

        shop.LBClick();
        Shown<SpecialPayGrid>(shop)[0].Buy();
        Assert.Equal(6000, GameCache.user.Note);
        PayLast();
        Assert.Equal(6100, Saved.Note);
        Assert.Equal(2, Saved.Candy);
        Assert.Equal(12, Saved.payCount);
        shop.LBClick();
        Assert.Empty(Shown<SpecialPayGrid>(shop));
    }

    [Fact]
    public void FirstPayRewardUnlocksAfterAPaidOrderAndIsClaimedOnce()
    {
        Boot();
        FirstPayPanel panel = Engine.Spawn("UI_6 FirstPayPanel")[0].GetComponent<FirstPayPanel>();
        GameObject reward = panel.transform.FindChild("rewardBtn").gameObject;
        reward.SetActive(false);
        panel.Open();
        Assert.False(reward.activeSelf);

        PayGrid row = Engine.Spawn("PayGrid PayGrid")[0].GetComponent<PayGrid>();
        row.set(20001, null);
        row.Buy();
        panel.Open();
        Assert.False(reward.activeSelf);
        PayLast();
        panel.Open();
        Assert.True(reward.activeSelf);
        panel.RewardClick();
        panel.RewardClick();
        Assert.Equal(16000, Saved.Note);
        Assert.Equal(28, GameCache.items[30010].Count);
        Assert.Equal(1, Saved.firstReward);
    }

    [Fact]
    public void PaidBoostGivesDoubleScoreOnlyOncePaid()
    {
        Boot();
        GameData.item[30003] = new Item { id = 30003, name = "双倍积分", description = "" };
        GameData.shop[20202] = new Shop { id = 20202, name = "双倍积分", objId = 30003, type = 2, price = 10 };
        GameCache.user.role = 101;
        GameCache.user.wing = 12001;
        GameCache.roles[101] = new Role { suit = 11001 };
        GameData.goods[11001] = new Clothesandwing();
        GameData.goods[12001] = new Clothesandwing();
        AssetBundleManager.modelMap["act_101_11001"] = Engine.Spawn("act_101_11001 ModelInit")[0];
        AssetBundleManager.modelMap["12001"] = Engine.Spawn("12001")[0];
        MissionManager.instance = Engine.Spawn("MissionManager MissionManager")[0].GetComponent<MissionManager>();
        FightReadyChild ready = Engine.Spawn("UI_4 FightReadyChild jiacheng=3")[0].GetComponent<FightReadyChild>();
        ready.Open();

        Shown<FightReadyBuy>(ready)[0].Buy();
        Assert.Equal("10", PaySdk.Orders[0]["amount"]);
        Assert.Equal(0, GameCache.user.doubleGold);
        PayLast();
        Assert.Equal(1, Saved.doubleGold);
        Assert.Equal(10, Saved.payCount);
        Assert.Empty(Shown<FightReadyBuy>(ready));
    }
}
