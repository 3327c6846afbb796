using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pickups, obstacles and music notes in a run: the items' own GameItem.hit reached through
/// PlayerController_Fight.OnTriggerEnter, called as the engine calls it on a contact.
/// </summary>
public class RunItemTests
{
    static PlayerController_Fight player;

    /// <summary>
    /// The run's scene without the road: the tests put the items in the runner's way themselves.
    /// </summary>
    static void Run()
    {
        string dir = Start.NewFolder();
        Start.Fresh(dir);
        string views = Path.Combine(dir, "Assets", "Resources", "UIPrefab");
        Directory.CreateDirectory(views);
        File.WriteAllText(Path.Combine(views, "PerfectChild.txt"), "PerfectChild Fight_PerfectChild sps=3");
        File.WriteAllText(Path.Combine(views, "note_get.txt"), "note_get NoteGetChild fonts=2 acs=1");
        Engine.Configure(Path.Combine(dir, "Assets"), dir, RuntimePlatform.LinuxPlayer);
        GameCache.user = new User { role = 101, wing = 2001 };
        GameCache.roles[101] = new Role { roleId = 101, suit = 1 };
        AssetBundleManager.modelMap["act_101_1"] = Engine.Build(new[] { "act_101_1 ModelInit" }, true)[0];
        AssetBundleManager.modelMap["2001"] = Engine.Build(new[] { "2001" }, true)[0];
        GameData.disMap = new[] { new Discount() };
        GameObject[] scene = Engine.Spawn("GameSetting GameSetting", "FightState FightState", "SpeedScript SpeedScript",
            "GameRecord GameRecord", "MissionManager MissionManager", "Fight_MissionTip Fight_MissionTip",
            "Fight_SoundManger Fight_SoundManger", "Fight_Tip Fight_Tip", "CameraMove CameraMove", "FightScene FightScene",
            "HUD Fight_UI", "Notes ItemFlyManager", "Player CharacterController PlayerAnimator PlayerController_Fight");
        MissionManager.instance = scene[4].GetComponent<MissionManager>();
        Fight_MissionTip.instance = scene[5].GetComponent<Fight_MissionTip>();
        FightScene.instance.enabled = false;
        GameObject grid = Fight_UI.instance.transform.FindChild("effectGridPreset").gameObject;
        grid.AddComponent<Fight_EffectGrid>();
        grid.SetActive(false);
        Engine.Frame();
        player = PlayerController_Fight.instance;
        player.Init();
        FightState.instance.gameState = GameState.Run;
    }

    static GameItem Item(GameItemType type, int id, int number)
    {
        GameData.obstacleMap[id] = new Obstacle { id = id, number = number, iconId = 30007, description = "-1" };
        // A copy of the item's model, as the pool makes it.
        GameItem item = Object.Instantiate(Engine.Build(new[] { "item" + id + " GameItem BoxCollider" }, true)[0]).GetComponent<GameItem>();
        item.type = type;
        item.id = id;
        return item;
    }

    static void Hit(Component other)
    {
        Engine.Call(player, "OnTriggerEnter", other.GetComponent<Collider>());
        NoErrors();
    }

    /// <summary>
    /// Only the "+N" notices may fail: the stand-in's note_get view has blank curves to play.
    /// </summary>
    static void NoErrors()
    {
        Assert.All(Engine.Errors, e => Assert.Contains("NoteGetChild", e.StackTrace));
    }

    /// <summary>
    /// The HUD timers on screen.
    /// </summary>
    static int Timers()
    {
        return Object.FindObjectsOfType<Fight_EffectGrid>().Length;
    }

    static void Seconds(float s)
    {
        Engine.Run(Mathf.RoundToInt(s / Engine.FrameStep));
        NoErrors();
    }

    [Fact]
    public void ShieldTakesOneHitInvincibleLastsItsTimeAndABareHitKills()
    {
        Run();
        GameItem shield = Item(GameItemType.Shield, 1, 1), wudi = Item(GameItemType.Wudi, 2, 2);
        GameItem[] blocks = Enumerable.Range(10, 3).Select(i => Item(GameItemType.Block, i, 1)).ToArray();
        Engine.Frame();

        Hit(shield);
        Assert.Equal(1, FightState.instance.Shield);
        Hit(blocks[0]);
        Assert.Equal(0, FightState.instance.Shield);
        Assert.NotNull(blocks[0].itemhit);
        Seconds(1.2f);
        Assert.Equal(GameSetting.PresetPosition, blocks[0].transform.position);

        Hit(wudi);
        Assert.True(FightState.instance.Invincible);
        Assert.Equal(200, SpeedScript.instance.Speed);
        Assert.Equal(1, Timers());
        Seconds(1);
        Hit(blocks[1]);
        Assert.NotNull(blocks[1].itemhit);
        Assert.False(FightState.instance.playerdead);
        Seconds(1.1f);
        Assert.False(FightState.instance.Invincible);
        Assert.Equal(150, SpeedScript.instance.Speed);
        Assert.Equal(0, Timers());

        // A revival's invincibility lasts its own time, whatever the value passed.
        Wudi.isresur = true;
        player.itemeffect.Open(GameItemType.Wudi, -1);
        Assert.Equal(3, FightState.instance.wudiTime);
        player.itemeffect.init();

        Hit(blocks[2]);
        Assert.True(FightState.instance.playerdead);
        Assert.Equal(GameState.Dead, FightState.instance.gameState);
        Assert.Same(blocks[2], GameItem.DeadItem);
    }

    [Fact]
    public void TimedEffectsPullNotesJumpHighGrowAndSpeedUpUntilTheirTimeRunsOut()
    {
        Run();
        GameItem magnet = Item(GameItemType.Magnet, 1, 3), shoe = Item(GameItemType.SuperShoe, 2, 2);
        GameItem big = Item(GameItemType.ToBig, 3, 1), strip = Item(GameItemType.S_Speed, 4, 30);
        GameItem note = Item(GameItemType.Note, 5, 1), late = Item(GameItemType.Note, 6, 1);
        Engine.Frame();

        Hit(magnet);
        Hit(shoe);
        Hit(big);
        Hit(strip);
        Assert.Equal(2, Timers());
        Assert.True(FightState.instance.JumpHigh);
        Assert.Equal(Vector3.one * 2, player.transform.localScale);
        Assert.Equal(180, SpeedScript.instance.Speed);

        note.transform.position = player.transform.position + Vector3.forward * 60;
        float points = FightState.instance.GamePoint;
        Engine.Call(player.itemeffect, "OnTriggerEnter", note.GetComponent<Collider>());
        Assert.True(note.IsMove);
        Assert.Equal(points + 1, FightState.instance.GamePoint);
        Seconds(0.5f);
        Assert.False(note.gameObject.activeSelf);
        Assert.InRange(SpeedScript.instance.Speed, 150.1f, 179.9f);

        Seconds(0.6f);
        Assert.Equal(Vector3.one, player.transform.localScale);
        Assert.False(FightState.instance.Bigger);
        Assert.Equal(150, SpeedScript.instance.Speed);
        Assert.Equal(2, Timers());
        Seconds(1);
        Assert.False(FightState.instance.JumpHigh);
        Assert.Equal(1, Timers());
        Seconds(1);
        Assert.Equal(0, FightState.instance.magnetTime);
        Assert.Equal(0, Timers());
        Engine.Call(player.itemeffect, "OnTriggerEnter", late.GetComponent<Collider>());
        Assert.False(late.IsMove);

        // A note run into flies its icon to the HUD's note counter.
        Hit(late);
        Assert.Single(ItemFlyManager.instance.GetComponentsInChildren<Image>());
        Seconds(0.6f);
        Assert.Empty(ItemFlyManager.instance.GetComponentsInChildren<Image>());
    }

    [Fact]
    public void ATutorialMarkStopsTheRunForItsSwipeOnceTheRunnerIsNear()
    {
        Run();
        Fight_Guind guind = Engine.Spawn("guind Fight_Guind")[0].GetComponent<Fight_Guind>();
        ItemMove mark = Engine.Spawn("move ItemMove")[0].GetComponent<ItemMove>();
        mark.type = ItemMoveType.GuindUp;
        mark.transform.position = player.transform.position + Vector3.forward * 300;
        Seconds(1);
        Assert.Equal(1, Time.timeScale);
        Seconds(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(guind.transform.FindChild("up").gameObject.activeSelf);
    }

    [Fact]
    public void MusicNotesAreGradedByDistanceAndAMissBreaksTheComboUnlessShielded()
    {
        Run();
        MusicTrigger music = Engine.Spawn("music BoxCollider MusicTrigger points=3")[0].GetComponent<MusicTrigger>();
        music.gameObject.layer = LayerMask.NameToLayer("music");
        music.clicktype = (int)TouchState.Down;
        for (int i = 0; i < 3; i++)
        {
            music.transform.FindChild("points" + i).position = new Vector3(0, 0, 100 * (i + 1));
        }
        GameItem lianji = Item(GameItemType.Lianji, 1, 1);
        Engine.Frame();
        Text combo = Fight_UI.instance.Combo.transform.FindChild("number").GetComponent<Text>();
        GameObject shown = Fight_UI.instance.Combo.transform.FindChild("child").gameObject;

        // Swipes at 5 and 15 before a note, then the third note passed without one.
        Hit(music);
        Assert.Equal(1, FightState.instance.Showshadow);
        Swipe(95, TouchState.Down);
        Swipe(185, TouchState.Down);
        Assert.Equal(new[] { "sps0", "sps1" }, Grades());
        Assert.Equal("2", combo.text);
        Seconds(1);
        Assert.False(shown.activeSelf);
        Assert.Equal(0, FightState.instance.Showshadow);

        // With a combo shield the first broken combo is kept, the next is not.
        Hit(lianji);
        Hit(music);
        Swipe(98, TouchState.Down);
        Swipe(180, TouchState.Left);
        Assert.Equal(0, FightState.instance.lianji_shield);
        Assert.True(shown.activeSelf);
        Assert.Equal("1", combo.text);
        Swipe(300, TouchState.Right);
        Assert.False(shown.activeSelf);
        Assert.Equal(0, FightState.instance.Showshadow);

        // A long note is ridden: each of its notes passed adds to the combo, the last as a perfect.
        music.clicktype = 6;
        Hit(music);
        Assert.True(player.MusicEffect.activeSelf);
        Swipe(90, TouchState.None);
        Seconds(1.5f);
        Assert.Equal("3", combo.text);
        Assert.Equal(new[] { "sps0", "sps1", "sps0", "sps0" }, Grades());
        Assert.False(player.MusicEffect.activeSelf);
        Assert.Equal(0, FightState.instance.Showshadow);
    }

    /// <summary>
    /// The grades shown so far: perfect, good and bad are the view's sprites 0, 1 and 2.
    /// </summary>
    static string[] Grades()
    {
        return Fight_UI.instance.perfect.GetComponentsInChildren<Fight_PerfectChild>()
            .Select(c => c.transform.FindChild("image").GetComponent<Image>().sprite.name).ToArray();
    }

    static void Swipe(float z, TouchState touch)
    {
        player.transform.position = new Vector3(0, 0, z);
        FightState.instance.touchState = touch;
        Engine.Frame();
    }
}
