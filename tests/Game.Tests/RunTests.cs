using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J3, J7-J9: each kind of run started from its screen, played in the frame loop to its end. What
/// the engine stand-in does not do is called as the engine would: the start animation's last event
/// (PlayerStart.OverCB), the player's trigger with an item (PlayerController_Fight.OnTriggerEnter)
/// and the end of an animation (AnimationCallBack.AnimotionCB).
/// </summary>
public class RunTests
{
    internal static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>A start and a login to the lobby, with the player's notes and high score.</summary>
    internal static void Lobby(int note, int highScore = 0)
    {
        Start.Boot(Start.NewFolder());
        Start.Login();
        GameCache.user.Note = note;
        GameCache.user.HighScore = highScore;
        LocalServer.Instance.SetModel("User", GameCache.user);
    }

    /// <summary>Frames until the run is built and its loading page closes, then the start animation ends.</summary>
    internal static void Ready()
    {
        Engine.Run(600, () => Fight_UI.instance != null && !Fight_UI.instance.initPage.gameObject.activeSelf);
        Engine.Call(Object.FindObjectOfType<PlayerStart>(), "OverCB", null);
        Assert.Equal(GameState.Run, FightState.instance.gameState);
    }

    /// <summary>
    /// Frames of the run. The fly trigger, which the road puts where a level's ground ends, fires
    /// when the player reaches it.
    /// </summary>
    internal static void Play(int frames, System.Func<bool> until = null)
    {
        Transform player = PlayerController_Fight.instance.transform;
        Transform fly = Field<Transform>(FightScene.instance, "FlyTrigger");
        Engine.Run(frames, () =>
        {
            if (fly.position.z > 0 && player.position.z >= fly.position.z)
                Engine.Call(fly.GetComponent<FreshTrigger>(), "OnTriggerEnter", PlayerController_Fight.instance.controller);
            return until != null && until();
        });
    }

    /// <summary>
    /// The player runs on into the next item of this type placed on the road ahead (on the ground
    /// and with no invincibility left).
    /// </summary>
    static GameItem Hit(GameItemType type)
    {
        Transform player = PlayerController_Fight.instance.transform;
        System.Func<GameItem> next = () => Object.FindObjectsOfType<GameItem>()
            .Where(i => i.type == type && i.transform.position.z >= player.position.z).OrderBy(i => i.transform.position.z).FirstOrDefault();
        Play(3000, () => !FightState.instance.fly && !FightState.instance.Invincible && next() != null);
        GameItem item = next();
        Play(300, () => player.position.z >= item.transform.position.z);
        Engine.Call(PlayerController_Fight.instance, "OnTriggerEnter", item.GetComponent<Collider>());
        return item;
    }

    /// <summary>Dies on a block; the death plays, then the revive page (or a race's wait) opens.</summary>
    internal static Fight_Resurgence Die()
    {
        Hit(GameItemType.Block);
        Assert.Equal(GameState.Dead, FightState.instance.gameState);
        Play(25);
        return Field<Fight_Resurgence>(Fight_UI.instance, "resurgencePage");
    }

    static Fight_WinPage Win { get { return Field<Fight_WinPage>(Fight_UI.instance, "winPage"); } }

    [Fact]
    public void J7_ARunFromThePreRunScreenScoresPausesDiesAndItsResultsCreditIt()
    {
        Lobby(500, 10);
        // A road whose floor is missing from the obstacle table is left out of the run's pool.
        GameData.createRuleMap.Add(999, new CreateRule { id = 999, obstacleid = "-1", floorid = "99999" });
        MainScene.Instance.PlayClick();
        Engine.Run(2);
        Object.FindObjectOfType<FightReadyChild>().EnterFight();
        Ready();
        Assert.Equal(1, GameCache.FightType);
        Assert.False(Hit(GameItemType.Note).gameObject.activeSelf);
        FightState state = FightState.instance;
        Hit(GameItemType.Candy);
        Assert.Equal(1, state.candy);
        float point = state.GamePoint;
        Play(300);
        // 300 frames of 1/30 s at 150 a second: 1500 units, 300 m, scored at the suit's rate.
        Assert.Equal(300 * Field<float>(state, "pointRate"), state.GamePoint - point, 1);
        Fight_UI.instance.Pause();
        Fight_PausePage pause = Field<Fight_PausePage>(Fight_UI.instance, "pausePage");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2400 / 5 - (int)PlayerController_Fight.instance.transform.position.z / 5 + "m", Field<Text>(pause, "mi").text);
        pause.Continue();
        Field<AnimationCallBack>(Fight_UI.instance, "acstart").AnimotionCB();
        Assert.Equal(GameState.Run, state.gameState);
        // Through the level's flight and back to the ground, the score never goes down.
        bool flown = false;
        point = state.GamePoint;
        Play(3000, () =>
        {
            Assert.True(state.GamePoint >= point);
            point = state.GamePoint;
            flown |= state.fly;
            return flown && !state.fly && PlayerController_Fight.instance.transform.position.z > 0;
        });
        Assert.True(flown);

        Fight_Resurgence revive = Die();
        Assert.True(revive.gameObject.activeSelf);
        revive.dead();
        int score = (int)state.GamePoint;
        Assert.True(Win.gameObject.activeSelf);
        Assert.Equal(500 + score / 64, GameCache.user.Note);
        Assert.Equal(1, GameCache.user.Candy);
        Assert.Equal(score, GameCache.user.HighScore);
        User saved = LocalServer.Instance.GetModel<User>("User");
        Assert.Equal(new[] { 500 + score / 64, 1, score }, new[] { saved.Note, saved.Candy, saved.HighScore });

        Win.BackToMain();
        Engine.Run(3);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J7_ReviveCosts600Then1200DoublingUpTo4800()
    {
        Lobby(20000);
        MainScene.Instance.PlayClick();
        Engine.Run(2);
        Object.FindObjectOfType<FightReadyChild>().EnterFight();
        Ready();
        int note = 20000;
        foreach (int cost in new[] { 600, 1200, 2400, 4800, 4800 })
        {
            Play(30);
            Fight_Resurgence revive = Die();
            Assert.Equal("X" + cost, Field<Text>(revive, "require").text);
            revive.resugence();
            Assert.Equal(note -= cost, GameCache.user.Note);
            Assert.Equal(GameState.Run, FightState.instance.gameState);
        }
        Assert.Equal(note, LocalServer.Instance.GetModel<User>("User").Note);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A finger put down on the tutorial's overlay and dragged that way.</summary>
    static void Swipe(float x, float y)
    {
        Fight_Guind.instance.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
        Fight_Guind.instance.OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(x, y) * 200 });
    }

    [Fact]
    public void J3_ANewPlayerPlaysTheTutorialThenTheNextStartGoesToTheLobby()
    {
        string dir = Start.NewFolder();
        Start.Boot(dir);
        Start.Login(tutorial: true);
        Assert.Equal(5, GameCache.FightType);
        Ready();
        Transform player = PlayerController_Fight.instance.transform;
        // The road's obstacles prompt left, right, up, down: each prompt stops the run, the
        // opposite swipe is ignored, the right one goes on with the runner doing the move.
        foreach (var move in new[] { new { x = -1, y = 0, prompt = "left" }, new { x = 1, y = 0, prompt = "right" }, new { x = 0, y = 1, prompt = "up" }, new { x = 0, y = -1, prompt = "down" } })
        {
            Engine.Run(3000, () => Time.timeScale == 0);
            GameObject prompt = Field<GameObject>(Fight_Guind.instance, move.prompt);
            Vector3 at = player.position;
            Engine.Run(10);
            Assert.Equal(at, player.position);
            Assert.True(prompt.activeSelf);
            Swipe(-move.x, -move.y);
            Assert.Equal(0, Time.timeScale);
            Swipe(move.x, move.y);
            Assert.Equal(1, Time.timeScale);
            Assert.False(prompt.activeSelf);
            Engine.Run(5);
            if (move.y < 0)
                Assert.Equal(PlayerState.Roll, FightState.instance.state_ver);
            else
                Assert.True(move.x * (player.position.x - at.x) + move.y * (player.position.y - at.y) > 0);
        }
        Hit(GameItemType.GuindFly);
        // The flight's prompt, closed by its button; the tutorial ends where the flight does.
        Engine.Run(300, () => Time.timeScale == 0);
        Assert.True(Field<GameObject>(Fight_Guind.instance, "fly").activeSelf);
        Fight_Guind.instance.CloseFly();
        GameItem over = Object.FindObjectsOfType<GameItem>().Single(i => i.type == GameItemType.GuindOver);
        Engine.Run(3000, () => player.position.z >= over.transform.position.z);
        Engine.Call(PlayerController_Fight.instance, "OnTriggerEnter", over.GetComponent<Collider>());
        Assert.Equal(1, LocalServer.Instance.GetModel<User>("User").newguind);
        Field<AnimationCallBack>(Fight_Guind.instance, "acb").AnimotionCB();
        Engine.Run(3);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(1, GameCache.FightType);
        Assert.Empty(Engine.Errors);

        Application.Quit();
        Start.Boot(dir);
        Start.Login(tutorial: true);
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void J8_APkAbove5000PointsPaysThePkBonusToTheWinner()
    {
        Lobby(0);
        UIRoot.Instance.Open(UICode.Friends);
        Engine.Run(2);
        FreeOrPk.instance.data(new User { id = 77, name = "mimi", head = 1, HighScore = 3000 });
        FreeOrPk.instance.PK();
        Engine.Run(3);
        Assert.Equal("Run", Application.loadedLevelName);
        Ready();
        Play(20000, () => FightState.instance.GamePoint > 5000);
        // The daily mission "run 500 m in a run" completed on the way: its tip shows in the run.
        Assert.True(Fight_MissionTip.instance.gameObject.activeSelf);
        Assert.Equal(GameData.taskMap[40001].description, Field<Text>(Fight_MissionTip.instance, "des").text);
        Die().dead();
        int score = (int)FightState.instance.GamePoint;
        MonoBehaviour friend = Field<MonoBehaviour>(Win, "friend");
        Assert.True(Field<GameObject>(friend, "win").activeSelf);
        string bonus = Field<Text>(friend, "Add").text;
        Assert.Equal(score / 64 + (bonus == "500" ? 500 : 0), GameCache.user.Note);
        Assert.Equal(bonus == "3" ? 3 : 0, GameCache.user.Candy);
        Assert.Equal(score, GameCache.user.HighScore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J9_ARaceChargesItsFeeAndRanksTheRivals()
    {
        Lobby(600);
        UIRoot.Instance.Open(UICode.PVP);
        Engine.Run(2);
        Object.FindObjectOfType<PVPChild>().Fight(1);
        Assert.Equal(100, GameCache.user.Note);
        Engine.Run(3);
        Assert.Equal(3, GameCache.FightType);
        Ready();
        Play(200);
        Fight_Resurgence revive = Die();
        Assert.True(Fight_UI.instance.worldWait.activeSelf);
        Fight_UI.instance.dead();
        Assert.False(revive.gameObject.activeSelf);
        Assert.True(Win.gameObject.activeSelf);
        var users = Fight_UIWorld.users;
        Assert.Equal(users.OrderByDescending(u => u.gamePoint), users);
        int place = users.FindIndex(u => u.uid == GameCache.user.id) + 1;
        Assert.Equal(place, FightState.instance.rank);
        Assert.Equal(100 + (int)FightState.instance.GamePoint / 64 + GameData.noteMatch[place - 1].reward, GameCache.user.Note);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J9_ACandyRaceTakesTwoCandyAndNeverMore()
    {
        Lobby(0);
        UIRoot.Instance.Open(UICode.PVP);
        Engine.Run(2);
        PVPChild pvp = Object.FindObjectOfType<PVPChild>();
        GameCache.user.Candy = 1;
        pvp.Fight(2);
        Engine.Run(1);
        Assert.Equal(1, GameCache.user.Candy);
        Assert.Equal("main", Application.loadedLevelName);
        GameCache.user.Candy = 2;
        pvp.Fight(2);
        Assert.Equal(0, GameCache.user.Candy);
        Engine.Run(1);
        Assert.Equal(4, GameCache.FightType);
        Assert.Equal("Run", Application.loadedLevelName);
    }
}
