using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Swipes, pickups, obstacles and music sections in a run started from the lobby: swipes dragged on
/// the run's TouchInput; items taken from the run's preset pool (the shipped bundles and obstacle
/// rows), put where the runner is, as the road puts them, and met through
/// PlayerController_Fight.OnTriggerEnter, as the engine calls it on a contact.
/// </summary>
public class RunItemTests
{
    static PlayerController_Fight player;

    static void Run()
    {
        RunTests.Lobby(600);
        MainScene.Instance.PlayClick();
        Engine.Run(2);
        Object.FindObjectOfType<FightReadyChild>().EnterFight();
        RunTests.Ready();
        player = PlayerController_Fight.instance;
    }

    /// <summary>The pool's item of this obstacle row, put ahead of the runner a frame later, as the road does.</summary>
    static T Take<T>(int id, float ahead = 0) where T : Component
    {
        PresetObjet obj = PresetPool.instance.GetObj(id, null);
        Engine.Frame();
        obj.itemSc.reset();
        obj.transform.position = player.transform.position + Vector3.forward * ahead;
        return obj.transform.GetComponent<T>();
    }

    static GameItem Hit(int id)
    {
        GameItem item = Take<GameItem>(id);
        Engine.Call(player, "OnTriggerEnter", item.GetComponent<Collider>());
        return item;
    }

    static void Seconds(float s)
    {
        Engine.Run(Mathf.RoundToInt(s / Engine.FrameStep));
    }

    /// <summary>A finger pressed on the run's touch panel and dragged by (x, y) pixels, then a frame.</summary>
    static void Drag(float x, float y)
    {
        TouchInput touch = Object.FindObjectOfType<TouchInput>();
        var finger = new PointerEventData(null) { pointerId = 0, position = new Vector2(400, 300) };
        touch.OnPointerDown(finger);
        finger.position += new Vector2(x, y);
        touch.OnDrag(finger);
        touch.OnPointerUp(finger);
        Engine.Frame();
    }

    [Fact]
    public void SwipesChangeLaneOneAtATimeJumpAndLandAndRollUnderAHighBlock()
    {
        Run();
        Transform runner = player.transform;
        foreach (float lane in new[] { -15f, 0, 15 })
        {
            Drag(lane < runner.position.x ? -100 : 100, 10);
            Seconds(0.5f);
            Assert.Equal(lane, runner.position.x);
            Assert.True(player.controller.isGrounded);
        }

        Drag(10, 100);
        Assert.Equal(PlayerState.Jump, FightState.instance.state_ver);
        float top = 0;
        Engine.Run(60, () => (top = Mathf.Max(top, runner.position.y)) > 0 && player.controller.isGrounded);
        Assert.True(top > 0);
        Assert.Equal(0, runner.position.y);
        Assert.Equal(PlayerState.None_ver, FightState.instance.state_ver);

        Drag(-10, -100);
        Assert.Equal(PlayerState.Roll, FightState.instance.state_ver);
        Hit(32002);
        Assert.Equal(GameState.Run, FightState.instance.gameState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachHudBoostButtonSpendsOneOwnedBoostThatLastsAsLongAsItsPickup()
    {
        Run();
        FightState state = FightState.instance;
        int[] boosts = { 30004, 30005, 30006 };
        foreach (int id in boosts)
            GameCache.AddItem(new RewardDTO { code = id, count = 2 });
        // A second tap while the button cools down spends nothing.
        foreach (Fight_UseItem button in RunTests.Field<Fight_UseItem[]>(Fight_UI.instance, "useitems"))
        {
            button.Use();
            button.Use();
        }
        Assert.Equal(new[] { 1, 1, 1 }, boosts.Select(id => GameCache.items[id].Count));
        // Invincible 5 s, super shoe and magnet 10 s, as their pickups.
        Seconds(4.9f);
        Assert.True(state.Invincible && state.JumpHigh && state.magnetTime > 0);
        Seconds(0.2f);
        Assert.False(state.Invincible);
        Seconds(4.8f);
        Assert.True(state.JumpHigh && state.magnetTime > 0);
        Seconds(0.2f);
        Assert.False(state.JumpHigh);
        Assert.Equal(0, state.magnetTime);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FourChestsOpenBeforeTheResultsAndARoadTicketAddsALotteryDraw()
    {
        Run();
        int draws = GameCache.user.LotteryCount;
        foreach (int id in new[] { 33008, 33008, 33008, 33008, 33009, 32001 })
            Hit(id);
        Engine.Run(25);
        RunTests.Field<Fight_Resurgence>(Fight_UI.instance, "resurgencePage").dead();
        Fight_Reward chests = Object.FindObjectOfType<Fight_Reward>();
        for (int i = 0; i < 4; i++)
        {
            Seconds(1.1f);
            chests.baoxiangClick();
            RunTests.Field<AnimationCallBack>(chests, "itemCB").AnimotionCB();
            chests.iconClick();
        }
        Assert.False(chests.gameObject.activeSelf);
        Fight_WinPage results = RunTests.Field<Fight_WinPage>(Fight_UI.instance, "winPage");
        Assert.True(results.gameObject.activeSelf);
        Assert.Equal("X1", RunTests.Field<Text>(results, "tavern").text);
        Assert.Equal(draws + 1, GameCache.user.LotteryCount);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The HUD timers on screen.</summary>
    static int Timers()
    {
        return Object.FindObjectsOfType<Fight_EffectGrid>().Length;
    }

    [Fact]
    public void AShieldTakesOneHitInvincibilityPassesBlocksForItsTimeAndABareBlockKills()
    {
        Run();
        FightState state = FightState.instance;
        Hit(33002);
        Assert.Equal(1, state.Shield);
        GameItem block = Hit(32001);
        Assert.Equal(0, state.Shield);
        Assert.NotNull(block.itemhit);
        Seconds(1.2f);
        Assert.Equal(GameSetting.PresetPosition, block.transform.position);

        // Invincible for its row's 5 s, faster, with a HUD timer.
        Hit(33003);
        Assert.True(state.Invincible);
        Assert.Equal(200, SpeedScript.instance.Speed);
        Assert.Equal(1, Timers());
        Seconds(4.9f);
        Assert.NotNull(Hit(32001).itemhit);
        Seconds(0.2f);
        Assert.False(state.Invincible);
        Assert.Equal(150, SpeedScript.instance.Speed);
        Assert.Equal(0, Timers());

        block = Hit(32001);
        Assert.Equal(GameState.Dead, state.gameState);
        Assert.Same(block, GameItem.DeadItem);
        // Revived for notes: invincible for a revival's own time.
        Engine.Run(25);
        RunTests.Field<Fight_Resurgence>(Fight_UI.instance, "resurgencePage").resugence();
        Assert.Equal(3, FightState.instance.wudiTime);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimedEffectsPullNotesJumpHighGrowAndSpeedUpUntilTheirTimeRunsOut()
    {
        Run();
        FightState state = FightState.instance;
        // Magnet and super shoe 10 s (HUD timers), bigger 5 s, a speed strip's push of 5 over 1 s.
        foreach (int id in new[] { 33001, 33004, 33006, 33005 })
            Hit(id);
        Assert.Equal(2, Timers());
        Assert.True(state.JumpHigh);
        Assert.Equal(Vector3.one * 2, player.transform.localScale);
        Assert.Equal(155, SpeedScript.instance.Speed);

        GameItem note = Take<GameItem>(31001, 60);
        Engine.Call(player.itemeffect, "OnTriggerEnter", note.GetComponent<Collider>());
        Assert.True(note.IsMove);
        Seconds(0.5f);
        Assert.False(note.gameObject.activeSelf);
        Assert.InRange(SpeedScript.instance.Speed, 150.1f, 154.9f);

        Seconds(4.6f);
        Assert.Equal(Vector3.one, player.transform.localScale);
        Assert.False(state.Bigger);
        Assert.Equal(150, SpeedScript.instance.Speed);
        Assert.True(state.JumpHigh);
        Assert.Equal(2, Timers());
        Seconds(5);
        Assert.False(state.JumpHigh);
        Assert.Equal(0, state.magnetTime);
        Assert.Equal(0, Timers());
        note = Take<GameItem>(31001, 60);
        Engine.Call(player.itemeffect, "OnTriggerEnter", note.GetComponent<Collider>());
        Assert.False(note.IsMove);
        // Run into, the note flies its icon to the HUD's note counter.
        Engine.Call(player, "OnTriggerEnter", note.GetComponent<Collider>());
        Assert.Single(ItemFlyManager.instance.GetComponentsInChildren<Image>());
        Seconds(0.6f);
        Assert.Empty(ItemFlyManager.instance.GetComponentsInChildren<Image>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MusicNotesAreGradedByDistanceAndAMissBreaksTheComboUnlessShielded()
    {
        Run();
        Text combo = Fight_UI.instance.Combo.transform.FindChild("number").GetComponent<Text>();
        GameObject shown = Fight_UI.instance.Combo.transform.FindChild("child").gameObject;

        // The section asks for a swipe down at each of its notes, 100, 200 and 300 ahead: swipes 5
        // and 15 before the first two, then the third passed by.
        float z = Music();
        Assert.Equal(1, FightState.instance.Showshadow);
        Swipe(z + 95, TouchState.Down);
        Swipe(z + 185, TouchState.Down);
        Assert.Equal(new[] { "sps0", "sps1" }, Fight_UI.instance.perfect.GetComponentsInChildren<Fight_PerfectChild>()
            .Select(c => c.transform.FindChild("image").GetComponent<Image>().sprite.name));
        Assert.Equal("2", combo.text);
        Seconds(1.2f);
        Assert.False(shown.activeSelf);
        Assert.Equal(0, FightState.instance.Showshadow);

        // With a combo shield the first miss (a wrong swipe) keeps the combo, the next does not.
        Hit(33007);
        z = Music();
        Swipe(z + 95, TouchState.Down);
        Swipe(z + 185, TouchState.Left);
        Assert.Equal(0, FightState.instance.lianji_shield);
        Assert.True(shown.activeSelf);
        Assert.Equal("1", combo.text);
        Seconds(1.2f);
        Assert.False(shown.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The runner enters a music section; returns where it starts.</summary>
    static float Music()
    {
        MusicTrigger music = Take<MusicTrigger>(35001);
        Engine.Call(player, "OnTriggerEnter", music.GetComponent<Collider>());
        return music.transform.position.z;
    }

    static void Swipe(float z, TouchState touch)
    {
        Engine.Run(100, () => player.transform.position.z >= z - 0.01f);
        FightState.instance.touchState = touch;
        Engine.Frame();
    }
}
