/*
 * Runs one level: a singleton scene controller waits for the preset pool and fight UI, resets the
 * player, camera and state, then builds the track ahead as a chain of FightTriggerObj segments,
 * each 600 units long. Update polls the newest segment to build the next one when the player nears
 * its end, and polls the oldest segment to retire it once the player has passed it. The checkfloor
 * flag lets only one build run at a time. CreateFloor splits a rule batch into per-segment
 * obstacle and floor lists, buffers them in objs, floorobjs and leghtDis, and hands out one
 * segment per call. Flying, fly-over, restart and resurgence rebuild the chain, or swap the
 * FightState component for a fresh one instead of resetting it in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no scene controller is alive.
    /// </summary>
    public static FightScene instance;
    [SerializeField]
    private PlayerController_Fight player;
    [SerializeField]
    private Transform FlyTrigger;
    [SerializeField]
    private Transform musicTrigger;
    [SerializeField]
    public Transform flyeff;
    [SerializeField]
    public Transform flyeff2;
    private int createindex = 0;
    /// <summary>
    /// Each read advances the counter and wraps it to 0 when it reaches CreatePerFram; with
    /// CreatePerFram 2, successive reads return 1, 0, 1, 0.
    /// </summary>
    public int Createindex
    {
        get
        {
            createindex++;
            if (createindex == CreatePerFram)
            {
                createindex = 0;
            }
            return createindex;
        }
    }
    private int createRoadCount = 0;
    public int CreatePerFram = 2;
    public Vector3 rotateV=Vector3.zero;
    public Vector3 updownV = Vector3.zero;
    void Awake()
    {
        instance = this;
        AssetBundleManager.RunClear();
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Ordered from oldest segment (index 0) to newest (last index); Update reads both ends, so it
    /// must hold at least one segment whenever checkfloor is true.
    /// </summary>
    List<FightTriggerObj> triggerlist = new List<FightTriggerObj>();
    void Start()
    {
        StartCoroutine(laterStartGame());
        FightState.restarttime = 0;
        // Fight type 5 gets an extra model at (0, 1000, 2000), the same spot CreateFloor gives
        // flyeff2 for that type.
        if (GameCache.FightType == 5)
        {
            GameObject go = Object.Instantiate(ABLoader.LoadModel(this, "new_over")) as GameObject;
            go.transform.position = new Vector3(0, 1000, 2000);
        }
    }

    /// <summary>
    /// Waits frame by frame until both the preset pool and the fight UI report ready, then starts
    /// the first run with reset false.
    /// </summary>
    IEnumerator laterStartGame()
    {
        while (!PresetPool.instance.IsReady || !Fight_UI.instance.IsReady)
        {
            yield return 0;
        }
        FightState.instance.gameState = GameState.Start;
        Create(false);
    }
    /// <summary>
    /// Shared by the first start and Restart; reset decides whether old segments and pooled objects
    /// are torn down. An exception in this synchronous part is only logged, and CreateFirst is then
    /// not started.
    /// </summary>
    void Create(bool reset)
    {
        try
        {
            Fight_Resurgence.count = 1;
            MissionManager.instance.Clear();
            // Stops Update from polling triggerlist while the segment chain is rebuilt.
            checkfloor = false;
            player.Init();
            player.transform.parent = null;
            player.transform.localScale = Vector3.one;
            player.transform.position = Vector3.zero;
            CameraMove.instance.target = player.transform;
            CameraMove.instance.reset();
            StartCoroutine(CreateFirst(reset));
        }
        catch (System.Exception ex)
        {
            TimeTick.instance.DEBUG(ex.Message);
        }
    }
    IEnumerator CreateFirst(bool reset)
    {
        flyeff.gameObject.SetActive(false);
        flyeff2.gameObject.SetActive(false);
        // Fight types 1 to 4 report a level-start event with a label each; any other type reports
        // nothing.
        switch (GameCache.FightType)
        {
            case 1:
                SDKUnityCore.DP_StartLevel("普通关卡");
                break;
            case 2:
                SDKUnityCore.DP_StartLevel("好友PK");
                break;
            case 3:
                SDKUnityCore.DP_StartLevel("金币比赛");
                break;
            case 4:
                SDKUnityCore.DP_StartLevel("钻石比赛");
                break;

        }
        yield return 0;
        createRoadCount = 0;
        objs.Clear();
        floorobjs.Clear();
        GameItemRule.Isbegain = true;
        player.itemeffect.init();
        nextposition = Vector3.forward * 200;
        nextposition = Vector3.zero;
        // On restart, every existing segment is closed at once and the list emptied before
        // rebuilding; on the first start only FightState is reset.
        if (reset)
        {
            PresetPool.instance.resetAll();
            for (int i = 0; i < triggerlist.Count; i++)
            {
                if (triggerlist[i] != null)
                {
                    triggerlist[i].Close(true);
                }
            }
            triggerlist.Clear();
        }
        else
        {
            FightState.instance.Reset();
        }
        // The start segment goes in first so that it sits at index 0, ahead of the prebuilt
        // segments.
        yield return StartCoroutine(checkStarObj());
        int createcount = GameSetting.instance.CreateRulePreset;
        int currcount = 0;
        for (int i = 0; i < GameSetting.instance.CreateRulePreset; i++)
        {
            yield return StartCoroutine(CreateFloor());
            currcount++;
            // Loading progress moves from 90 to 100 across the prebuild; with CreateRulePreset 4
            // it reads 92.5, 95, 97.5 and 100.
            FightState.instance.LoadProcess = ((float)currcount) / createcount * 10 + 90;
        }
        BackGroundObj.instance.Change(GameItemRule.senceid);
        System.GC.Collect();
        Fight_UI.instance.ready();
        yield return 0;
    }
    /// <summary>
    /// Builds the start segment: one FloorFirst piece for the current scene at local z 300 and no
    /// obstacles. Placed at z -599, its end (last = position z + 600) falls at z 1, just ahead of
    /// the player at the origin.
    /// </summary>
    IEnumerator checkStarObj()
    {
        List<RuleObject> startFloor = new List<RuleObject>();
        startFloor.Add(new RuleObject(GameData.FloorFirst[GameItemRule.senceid], Vector3.forward * 300));
        GameObject go = new GameObject("startobj");
        go.transform.position = Vector3.back * 599;
        triggerlist.Add(go.AddComponent<FightTriggerObj>());
        triggerlist[triggerlist.Count - 1].Open(player.transform, 600, new List<RuleObject>(), startFloor, 0);
        triggerlist[triggerlist.Count - 1].isfly = false;
        yield return 0;
    }
    /// <summary>
    /// resu is true only when called from Resurgence, which skips restarting the normal music.
    /// </summary>
    public void readyOver(bool resu = false)
    {
        FightState.instance.touchState = TouchState.None;
        FightState.instance.gameState = GameState.Run;
        player.GameStart(resu);
        if (!resu)
        {
            Fight_SoundManger.instance.NormalMusic();
        }
        Fight_UI.instance.UIStart();
    }

    /// <summary>
    /// Does nothing until a segment has been built, the game is running and no fly change is under
    /// way.
    /// </summary>
    void Update()
    {
        rotateV += Vector3.forward;
        if (!checkfloor)
        {
            return;
        }
        if (FightState.instance.gameState != GameState.Run)
        {
            return;
        }
        if (FightState.instance.flyChange)
        {
            return;
        }
        // checkfloor is cleared before the build starts, so no second build can begin until
        // CreateFloor sets it again.
        if (triggerlist[triggerlist.Count - 1].Check(0))
        {
            checkfloor = false;
            StartCoroutine(CreateFloor());
        }
        // Check(1) closes the passed segment itself; here it is only dropped from the list, at
        // most one per frame.
        if (triggerlist[0].Check(1))
        {
            triggerlist.RemoveAt(0);
        }
    }

    /// <summary>
    /// Parallel queues, one entry per not-yet-built segment of the current batch; index 0 is the
    /// next one to build, and leghtDis holds its z offset within the batch.
    /// </summary>
    List<List<RuleObject>> objs = new List<List<RuleObject>>();
    List<List<RuleObject>> floorobjs = new List<List<RuleObject>>();
    List<float> leghtDis = new List<float>();
    bool up = false;
    bool checkfloor = false;

    /// <summary>
    /// World position where the next segment starts; it moves forward along z and jumps to height
    /// 1000 when a fly section begins.
    /// </summary>
    Vector3 nextposition = Vector3.zero;
    bool isfly = false;
    /// <summary>
    /// Uses the buffer if segments remain in it and returns without waiting. Otherwise it fetches a
    /// new batch from GameItemRule (GetFly when flyForce is set), buckets it, and opens the batch's
    /// first segment.
    /// </summary>
    IEnumerator CreateFloor(bool flyForce = false)
    {
        if (objs.Count > 0)
        {
            GameObject go = new GameObject("obj");
            go.transform.position = nextposition;
            triggerlist.Add(go.AddComponent<FightTriggerObj>());
            triggerlist[triggerlist.Count - 1].Open(player.transform, 600, objs[0], floorobjs[0], leghtDis[0]);
            triggerlist[triggerlist.Count - 1].isfly = isfly;
            // The step is 600 per floor piece in the segment: a segment with two floor pieces
            // advances nextposition by 1200.
            nextposition += Vector3.forward * floorobjs[0].Count * 600;
            leghtDis.RemoveAt(0);
            objs.RemoveAt(0);
            floorobjs.RemoveAt(0);
            checkfloor = true;
            yield break;
        }
        List<RuleObject> obstacleList = new List<RuleObject>();
        List<RuleObject> floorList = new List<RuleObject>();
        // Replaced with a new list rather than cleared, since a new batch starts its offsets from
        // 0.
        leghtDis = new List<float>();
        isfly = false;
        int leght = 0;
        if (flyForce)
        {
            GameItemRule.GetFly(ref obstacleList, ref floorList, ref isfly);
        }
        else
        {
            GameItemRule.Get(ref obstacleList, ref floorList, ref isfly);
        }

        // A fly batch first places the fly effects, FlyTrigger and a ground start piece at the
        // current position, then moves nextposition to (0, 1000, 0) so the fly segments are built
        // in the air from z 0.
        if (isfly)
        {
            flyeff.transform.position = nextposition;
            flyeff.gameObject.SetActive(true);
            if (GameCache.FightType == 5)
            {
                flyeff2.transform.position = new Vector3(0, 1000, 2000);
            }
            else
            {
                // Reset computes flydis from the same product of flySpeed and FlyTime; for type 5
                // both use the fixed 2000.
                flyeff2.transform.position = new Vector3(0, 1000, SpeedScript.instance.flySpeed * FightState.instance.FlyTime);
            }
            flyeff2.gameObject.SetActive(true);
            FlyTrigger.position = nextposition;
            List<RuleObject> startFloor = new List<RuleObject>();
            startFloor.Add(new RuleObject(GameData.FloorFirst[GameItemRule.senceid], Vector3.forward * 300));
            GameObject go = new GameObject("startobj");
            go.transform.position = nextposition;
            triggerlist.Add(go.AddComponent<FightTriggerObj>());
            triggerlist[triggerlist.Count - 1].Open(player.transform, 600, new List<RuleObject>(), startFloor, 0);
            triggerlist[triggerlist.Count - 1].isfly = false;
            nextposition = new Vector3(0, 1000, 0);
            yield return 0;
        }
        else if (player.transform.position.z > 400)
        {
            musicTrigger.position = nextposition;
        }
        objs = new List<List<RuleObject>>();
        floorobjs = new List<List<RuleObject>>();
        // One bucket per floor piece; bucket i covers batch z from i*600 to (i+1)*600, and its
        // offset i*600 is later subtracted so each segment's items start at its local origin.
        for (int i = 0; i < floorList.Count; i++)
        {
            objs.Add(new List<RuleObject>());
            floorobjs.Add(new List<RuleObject>());
            leghtDis.Add(i * 600);
        }
        for (int i = 0; i < floorList.Count; i++)
        {
            // ceil(z / 600) - 1 maps a batch z to its bucket: z 300 and z 600 go to bucket 0, z
            // 601 to bucket 1.
            int index = System.Convert.ToInt32(Mathf.Ceil(floorList[i].position.z / 600f) - 1);
            if (index < objs.Count)
            {
                floorobjs[index].Add(floorList[i]);
            }
        }
        for (int i = 0; i < obstacleList.Count; i++)
        {
            int index = System.Convert.ToInt32(Mathf.Ceil(obstacleList[i].position.z / 600f) - 1);
            // Obstacles at z 0 or slightly below give index -1 and are skipped; those past the
            // last bucket are dropped by the next check.
            if (index == -1)
            {
                continue;
            }
            if (index < objs.Count)
            {
                objs[index].Add(obstacleList[i]);
            }
        }
        yield return 0;
        GameObject go1 = new GameObject("obj");
        go1.transform.position = nextposition;
        triggerlist.Add(go1.AddComponent<FightTriggerObj>());
        triggerlist[triggerlist.Count - 1].Open(player.transform, 600, objs[0], floorobjs[0], leghtDis[0]);
        triggerlist[triggerlist.Count - 1].isfly = isfly;
        leghtDis.RemoveAt(0);
        objs.RemoveAt(0);
        floorobjs.RemoveAt(0);
        // This path always advances by 600, whatever the number of floor pieces in the opened
        // bucket.
        nextposition += Vector3.forward * 600;
        createRoadCount++;
        checkfloor = true;
    }

    /// <summary>
    /// Clearing objs empties the buffer, so CreateFloor fetches a fresh forced fly batch; floorobjs
    /// and leghtDis are then replaced in that path.
    /// </summary>
    public void guindFly()
    {
        PlayerController_Fight.instance.Fly();
        objs.Clear();
        StartCoroutine(CreateFloor(true));
    }

    public void FlyOver()
    {
        flyeff2.gameObject.SetActive(false);
        StartCoroutine(laterFlyOver());
    }
    /// <summary>
    /// Closes the segments one per frame, empties every buffer, rebuilds the ground from the
    /// origin, then adds a start segment at z -599 in the same way checkStarObj does.
    /// </summary>
    IEnumerator laterFlyOver()
    {
        for (int i = 0; i < triggerlist.Count; i++)
        {
            if (triggerlist[i] != null)
            {
                triggerlist[i].Close(true);
                yield return 0;
            }
        }
        triggerlist.Clear();
        objs.Clear();
        floorobjs.Clear();
        leghtDis.Clear();
        nextposition = new Vector3(0, 0, 0);
        yield return StartCoroutine(CreateFloor());
        List<RuleObject> startFloor = new List<RuleObject>();
        startFloor.Add(new RuleObject(GameData.FloorFirst[GameItemRule.senceid], Vector3.forward * 300));
        GameObject go = new GameObject("startobj");
        go.transform.position = new Vector3(0, 0, -599);
        triggerlist.Add(go.AddComponent<FightTriggerObj>());
        triggerlist[triggerlist.Count - 1].Open(player.transform, 600, new List<RuleObject>(), startFloor, 0);
        triggerlist[triggerlist.Count - 1].isfly = false;
    }
    public void FlyStart()
    {
        flyeff.gameObject.SetActive(false);
        StartCoroutine(laterFlyStart());
        // Switches the background to id 100 at once, while the segment clean-up runs over the
        // following frames.
        BackGroundObj.instance.Change(100);
    }

    IEnumerator laterFlyStart()
    {
        yield return StartCoroutine(checkStarObj());
        for (int i = 0; i < triggerlist.Count; i++)
        {
            if (!triggerlist[i].isfly)
            {
                triggerlist[i].Close(true);
                // The i-- keeps the loop on the element that moved into the removed slot.
                triggerlist.RemoveAt(i--);
                yield return 0;
            }
        }
    }


    public void GameOver()
    {
        FightState.instance.gameState = GameState.Dead;
        player.Dead();
    }

    public void Pause()
    {
        // A time scale of 0 also freezes WaitForSeconds, so delayed segment clean-up waits until
        // Continue.
        Time.timeScale = 0;
        FightState.instance.gameState = GameState.Pause;
    }
    public void Continue()
    {
        Time.timeScale = 1;
        // Go pauses the other audio source and resumes the background music when music is on.
        Fight_SoundManger.instance.Go();
        FightState.instance.gameState = GameState.Run;
    }

    public void Restart(bool resur)
    {
        Fight_UI.instance.initPage.Open();
        Fight_UI.instance.clearUseItem(true);
        // FightState and GameRecord are replaced by destroying the component and adding a new one
        // on the same GameObject; AddComponent runs the new FightState's Awake, which already sets
        // instance.
        GameObject instanceGameObj = FightState.instance.gameObject;
        Object.Destroy(FightState.instance);
        FightState.instance = instanceGameObj.AddComponent<FightState>();
        FightState.instance.gameState = GameState.Start;
        FightState.instance.Reset();
        GameObject recordGameObj = GameRecord.instance.gameObject;
        Object.Destroy(GameRecord.instance);
        GameRecord.instance = recordGameObj.AddComponent<GameRecord>();
        // Cancels this object's coroutines, such as a running CreateFloor or fly clean-up, before
        // Create(true) rebuilds; segments run their own coroutines.
        StopAllCoroutines();
        Create(true);
    }

    public void Resurgence()
    {
        // Hides the item that killed the player so the revived player does not hit it again at
        // once.
        if (GameItem.DeadItem != null)
        {
            GameItem.DeadItem.gameObject.SetActive(false);
            GameItem.DeadItem = null;
        }
        // These six values are carried from the old FightState into the fresh one; everything else
        // starts from its default.
        int tavern = FightState.instance.tavern;
        int rank = FightState.instance.rank;
        float point = FightState.instance.GamePoint;
        int candy = FightState.instance.candy;
        int musicChip = FightState.instance.musicChip;
        int rewardIndex = FightState.instance.rewardIndex;
        CameraMove.instance.enabled = true;
        GameObject instanceGameObj = FightState.instance.gameObject;
        Object.Destroy(FightState.instance);
        FightState.instance = instanceGameObj.AddComponent<FightState>();
        FightState.instance.tavern = tavern;
        FightState.instance.GamePoint = point;
        FightState.instance.candy = candy;
        FightState.instance.rewardIndex = rewardIndex;
        FightState.instance.Reset();
        FightState.instance.musicChip = musicChip;
        FightState.instance.rank = rank;
        Wudi.isresur = true;
        player.itemeffect.init();
        Fight_UI.instance.clearUseItem(true);
        // The revived player gets the Wudi item effect, and restarttime records the moment of
        // revival.
        player.itemeffect.Open(GameItemType.Wudi, -1);
        FightState.restarttime = Time.time;
        player.BegainCheck();
        readyOver(true);
    }

}

/// <summary>
/// Per-run values such as score, pickups, power-up flags and fly settings; FightScene replaces the
/// whole component on restart and on revival.
/// </summary>
public class FightState : MonoBehaviour
{
    public static FightState instance = null;
    public TouchState touchState = TouchState.None;
    public GameState gameState;
    int showshadow = 0;
    /// <summary>
    /// Negative values are clamped: setting -3 stores 0.
    /// </summary>
    public int Showshadow
    {
        get
        {
            return showshadow;
        }
        set
        {
            showshadow = value;
            if (showshadow < 0)
            {
                showshadow = 0;
            }
        }
    }
    public int JumpSencond = 0;
    public bool fly = false;
    public bool flyChange = false;
    public int Blood = 0;
    public int lianji_shield = 0;
    public int rewardIndex = 0;
    private float gamePoint = 0;
    public float GamePoint
    {
        get
        {
            return gamePoint;
        }
        set
        {
            gamePoint = value;
        }
    }
    /// <summary>
    /// With rate, the value is scaled by pointRate: 10 at a rate of 2.25 adds 22.5. In fight types
    /// 3 and 4 the added amount is also sent to the world UI.
    /// </summary>
    public void UpdateGamePoint(float value, bool rate = true)
    {
        if (rate)
        {
            gamePoint += value * pointRate;
            if (GameCache.FightType == 3 || GameCache.FightType == 4)
            {
                Fight_UIWorld.instance.AddPoint(value * pointRate);
            }
        }
        else
        {
            gamePoint += value;
            if (GameCache.FightType == 3 || GameCache.FightType == 4)
            {
                Fight_UIWorld.instance.AddPoint(value);
            }
        }
    }

    public bool playerdead = false;

    public int candy = 0;
    public int tavern = 0;
    public int musicChip = 0;
    public int rank = 0;
    public float startTime;
    /// <summary>
    /// Also reports the candy to the current GameRecord, which Restart replaces along with this
    /// component.
    /// </summary>
    public void AddCandy(int value = 1)
    {
        GameRecord.instance.UpCandy(value);
        candy += value;
    }

    public void AddTavern(int value = 1)
    {
        tavern += value;
    }

    public void AddMusicChip(int value = 1)
    {
        musicChip += value;
    }

    public int Shield = 0;
    public bool Invincible = false;
    public bool Bigger = false;
    public bool JumpHigh = false;
    public bool JumpTwo = false;
    public float superShoesTime = 0;
    public float wudiTime = 0;
    public float magnetTime = 0;
    public float NextFlyTime = 0;
    private float junpBegainHigh = 0;
    public float JunpBegainHigh
    {
        get
        {
            return junpBegainHigh;
        }
        set
        {
            junpBegainHigh = value;
        }
    }
    public PlayerState state_ver = PlayerState.None_ver;
    public bool IsCandy = false;
    public float backgroundHeight = 190;
    private System.Random random = new System.Random();
    public bool Isnote = false;
    public bool IsThree = false;
    /// <summary>
    /// Set only by Reset, so it stays 1 until Reset runs.
    /// </summary>
    private float pointRate = 1;
    public int PointTime = 1;
    public float LoadProcess = 0;

    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
    }

    /// <summary>
    /// Defaults to 300 until Reset sets it from the wing item and fly bonus.
    /// </summary>
    private int flyTime = 300;
    public float DownRollTime;
    public int FlyTime
    {
        get
        {
            return flyTime;
        }
        set
        {
            flyTime = value;
        }
    }

    /// <summary>
    /// pointRate = 1 (2 with double gold) + scoreBonus/100 + role number/10000 + suit number/10000; e.g.
    /// double gold, scoreBonus = 20, role 500, suit 0 gives 2.25.
    /// </summary>
    public void Reset()
    {
        try
        {
            int scoreBonus = 0, flyBonus = 0;
            GameCache.RefreshInstrumentsChild(ref scoreBonus, ref flyBonus);
            if (GameCache.user.doubleGold == 1)
            {
                pointRate = 2;
            }
            else
            {
                pointRate = 1;
            }
            pointRate += (scoreBonus / 100f);
            // Holds the fly bonus count, not a clock time.
            startTime = flyBonus;
            float roleNumber = 0;
            for (int i = 0; i < GameData.player.Count; i++)
            {
                if (GameData.player[i].id == GameCache.user.role)
                {
                    roleNumber = GameData.player[i].number;
                    break;
                }
            }
            pointRate += roleNumber / 10000f + GameData.goods[GameCache.roles[GameCache.user.role].suit].number / 10000f;

            // Fly time is the wing's number plus flyBonus; flydis is that times fly speed, or 2000 for
            // fight type 5.
            FlyTime = GameData.goods[GameCache.user.wing].number + flyBonus;
            if (GameCache.FightType == 5)
            {
                flydis = 2000;
            }
            else
            {
                flydis = FlyTime * SpeedScript.instance.flySpeed;
            }
        }
        catch (System.Exception ex)
        {
            TimeTick.instance.DEBUG(ex.Message);
        }
    }
    /// <summary>
    /// Static, so it survives the FightState swaps: Start sets it to 0 and Resurgence sets it to
    /// Time.time.
    /// </summary>
    public static float restarttime;
    public int flydis;
}
