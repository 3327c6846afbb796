/*
 * Drives the in-run HUD through a scene singleton and opens the pages around it. Start sets
 * per-mode panels and hooks the start animation to GameGo, which resumes the scene. Restart resets
 * the score, item buttons, progress bar and road speed, and on a fresh run it opens the panel for
 * GameCache.FightType. Update turns player position into distance, redraws the score only when its
 * integer value changes, and raises milestone and high-score tips. Pause, resurgence and focus
 * loss all pass the remaining road length, CurrStartZ + CurrRoadLeght - LastPoint, to their pages.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Fight_UI : MonoBehaviour {
    public Text textsss;
    [SerializeField]
    public Fight_Combo Combo;
    [SerializeField]
    public Fight_Perfect perfect;
    [SerializeField]
    public RectTransform pointpoint;
    [SerializeField]
    private Animator selfanimator;
    private Fight_ItemPage itemPage;
    [SerializeField]
    private Fight_PausePage pausePage;
    [SerializeField]
    private Fight_WinPage winPage;
    [SerializeField]
    private Fight_Resurgence resurgencePage;
    [SerializeField]
    public Fight_InitPage initPage;
    [SerializeField]
    public GameObject fight;
    [SerializeField]
    private AnimationCallBack acstart;
    [SerializeField]
    private Text CountInGame;
    [SerializeField]
    private Fight_UIFriend ui_Friend;
    [SerializeField]
    private Fight_UIFriendList ui_firendlist;
    [SerializeField]
    public Fight_UIWorld ui_World;
    [SerializeField]
    private Fight_Process process;
    [SerializeField]
    public GameObject jianglistart;
    [SerializeField]
    public GameObject jiangliend;
    [SerializeField]
    public GameObject worldWait;
    [SerializeField]
    private Fight_UseItem[] useitems;
    [SerializeField]
    private GameObject effectGridPreset;
    [SerializeField]
    private RectTransform effectparent;
    [SerializeField]
    private GameObject friendright;
    [SerializeField]
    private GameObject newright;
    [SerializeField]
    private NoteGet noteGet;
    [SerializeField]
    private GameObject leftpro;
    [SerializeField]
    private GameObject pauseBtn;
    [SerializeField]
    private Animator cover;
    public static Fight_UI instance;
    private GameObject tf;
    /// <summary>
    /// True from Restart until the high-score tip fires, so that tip shows at most once per run.
    /// </summary>
    private bool newPoint;
    private List<GameObject> friendIconList;
    [HideInInspector]
    public bool IsReady = true;
    /// <summary>
    /// Player distance, which is z position divided by GameSetting.instance.Mi using integer
    /// division.
    /// </summary>
    private int LastPoint;
    private int CurrStartZ;
    /// <summary>
    /// Current road segment in the same units as LastPoint. Restart sets it to
    /// roadLevels[0].createCount / Mi.
    /// </summary>
    private int CurrRoadLeght;
    /// <summary>
    /// Next distance milestone. It starts at 1000 and grows by 1000 each time it is passed.
    /// </summary>
    private int nextTipDis = 1000;
    /// <summary>
    /// Pool of effect grids. GetEffectGrid moves the one it hands out to the end.
    /// </summary>
    private List<Fight_EffectGrid> effectGridList = new List<Fight_EffectGrid>();
    private List<ItemMovePoint> getPoint = new List<ItemMovePoint>();
    /// <summary>
    /// Last score written to CountInGame, kept so the label text is only rebuilt on change.
    /// </summary>
    private int lastShowGamePoint;
    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
        instance = null;
    }
    // Use this for initialization
    void Start () {
        winPage.show();
        acstart.Open(GameGo, null);
        // Fight types 3 and 4 run without the left progress panel and without the pause button.
        if (GameCache.FightType == 3 || GameCache.FightType==4)
        {
            leftpro.SetActive(false);
            pauseBtn.SetActive(false);
        }
        else
        {
            leftpro.SetActive(true);
            pauseBtn.SetActive(true);
        }
        ui_firendlist.gameObject.SetActive(false);
        ui_Friend.gameObject.SetActive(false);
        ui_World.gameObject.SetActive(false);
        winPage.CreateFirst();
        // The win page is shown at the top of Start and hidden only after CreateFirst, so
        // CreateFirst runs while the page is active.
        winPage.hide();
        Fight_MissionTip.instance.close(null);
        instance.IsReady = true;
    }
        /// <summary>
        /// Records which page opened the item page. A value of 2 returns to the win page on close;
        /// any other value returns to the pause page.
        /// </summary>
        private int pageBefor = -1;
    public void Cover(string s)
    {
        cover.SetTrigger(s);
    }
    // Update is called once per frame
    void Update () {
        if (PlayerController_Fight.instance==null)
            return;
        if (FightState.instance.gameState== GameState.Run)
        {
            // The cast applies to z before the division, for example z 2557.8 becomes 2557, and
            // with Mi 10 this gives 255.
            LastPoint = (int)PlayerController_Fight.instance.transform.position.z / GameSetting.instance.Mi;
            if ((int)FightState.instance.GamePoint != lastShowGamePoint)
            {
                lastShowGamePoint = ((int)FightState.instance.GamePoint);
                CountInGame.text = lastShowGamePoint.ToString();
            }
            // The comparison is strict, so the 1000 tip fires at 1001, and only one milestone can
            // fire per frame.
            if (LastPoint > nextTipDis)
            {
                Fight_Tip.instance.Open(3, nextTipDis.ToString());
                nextTipDis += 1000;
            }

            // A HighScore of 0 means no earlier score, so no tip is shown. Otherwise the first
            // frame past the high score shows the tip once.
            if (newPoint&&GameCache.user.HighScore != 0)
            {
                if (LastPoint > GameCache.user.HighScore)
                {
                    newPoint = false;
                    Fight_Tip.instance.Open(2);
                }
            }
            // The Android back key pauses only in fight types below 2.
            if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            {
                if (GameCache.FightType < 2)
                    Pause();
            }
        }
    }

    public void GameGo(object value)
    {
        acstart.gameObject.SetActive(false);
        FightScene.instance.Continue();
    }
    public void clearUseItem(bool clearTime = true)
    {
        for (int i = 0; i < useitems.Length; i++)
        {
            useitems[i].Open(clearTime);
        }
    }
    public void UIStart()
    {
        selfanimator.SetTrigger("start");
    }
    /// <summary>
    /// With reset true the current score is kept, for continuing a run. With false the score is
    /// zeroed, the animator object is toggled off and on to restart its state, the mode panel is
    /// opened and a level-start analytics event is sent.
    /// </summary>
    public void Restart(bool reset)
    {
        jianglistart.SetActive(false);
        jiangliend.SetActive(false);
        if (reset)
        {
            CountInGame.text = ((int)FightState.instance.GamePoint).ToString();
        }
        else
        {
            CountInGame.text = "0";
            selfanimator.gameObject.SetActive(false);
            selfanimator.gameObject.SetActive(true);
            switch (GameCache.FightType)
            {
                case 1:
                    ui_firendlist.Open();
                    Umeng.GA.StartLevel("正常跑酷");
                    break;
                case 2:
                    ui_Friend.Open();
                    Umeng.GA.StartLevel("好友切磋");
                    break;
                case 3:
                    ui_World.Open();
                    Umeng.GA.StartLevel("金币比赛");
                    break;
                case 4:
                    ui_World.Open();
                    Umeng.GA.StartLevel("蘑菇比赛");
                    break;
                case 5:
                    // The guide mode loads its prefab under this HUD, sizes it to match the HUD,
                    // registers Fight_Guind.instance and hides the pause button.
                    GameObject game = Resources.Load<GameObject>("UIPrefab/fight_guind");
                    game = Instantiate(game);
                    game.transform.parent = this.transform;
                    game.transform.localScale = Vector3.one;
                    game.transform.localPosition = Vector3.zero;
                    game.transform.localRotation = Quaternion.identity;
                    game.transform.GetComponent<RectTransform>().sizeDelta = this.gameObject.GetComponent<RectTransform>().sizeDelta;
                    Fight_Guind.instance = game.GetComponent<Fight_Guind>();
                    pauseBtn.SetActive(false);
                    break;
            }
        }
        Combo.Close(true);
        newright.SetActive(false);
        nextTipDis = 1000;
        for (int i = 0; i < useitems.Length; i++)
        {
            useitems[i].Open(true);
        }
        CameraMove.instance.enabled = true;
        // Icons left from the previous run are destroyed before the list is cleared.
        if (friendIconList != null)
        {
            for (int i = 0; i < friendIconList.Count; i++)
            {
                Destroy(friendIconList[i]);
            }
            friendIconList.Clear();
        }
        newPoint = true;
        // The length is kept in distance units and multiplied back for the bar. For example,
        // createCount 5005 with Mi 10 gives 500, and the bar maximum is 5000.
        CurrRoadLeght = GameData.roadLevels[0].createCount/ GameSetting.instance.Mi;
        CurrStartZ = 0;
        process.OpenNormal("1", 0, CurrRoadLeght * GameSetting.instance.Mi);
        SpeedScript.instance.BaseSpeed = GameData.roadLevels[0].speed;
    }
    public void OpenItemPage(int value)
    {
        pageBefor = value;
        // The item page is built from its prefab on first use and reused afterwards.
        if (!itemPage)
        {
            GameObject game = Resources.Load<GameObject>("UIPrefab/fight_itemPage");
            game = Instantiate(game);
            game.transform.parent = this.transform;
            game.transform.localScale = Vector3.one;
            game.transform.localPosition = Vector3.zero;
            game.transform.localRotation = Quaternion.identity;
            game.transform.GetComponent<RectTransform>().sizeDelta = this.gameObject.GetComponent<RectTransform>().sizeDelta;
            itemPage = game.GetComponent<Fight_ItemPage>();
        }
        itemPage.Open();
    }
    public void OpenWin()
    {
        CameraMove.instance.enabled = false;
        winPage.Open();
        fight.SetActive(false);
    }
    public void OpenPause()
    {
        // Remaining distance, for example start 0, length 500 and LastPoint 320 give 180.
        pausePage.Open(CurrStartZ + CurrRoadLeght - LastPoint);
        fight.SetActive(false);
    }
    public void refreshPase()
    {
        pausePage.Open(CurrStartZ + CurrRoadLeght - LastPoint);
    }
    public void Pause()
    {
        // Guide mode never pauses, and pausing happens only while the state is Run.
        if (GameCache.FightType == 5)
            return;
        if (FightState.instance.gameState == GameState.Run)
        {
            FightScene.instance.Pause();
            pausePage.Open(CurrStartZ + CurrRoadLeght - LastPoint);
        }
    }
    public void Win()
    {
        winPage.Open();
        fight.SetActive(false);
    }
    public void ResurgenceOpen()
    {
        // For types above 2, the resurgence page opens only when PlayerDead reports all four
        // runners dead. Otherwise a wait overlay shows while Fight_UIWorld keeps the race going
        // and calls back later.
        if (GameCache.FightType>2)
        {
            if (ui_World.PlayerDead())
            {
                resurgencePage.Open(CurrStartZ + CurrRoadLeght - LastPoint);
            }
            else
            {
                worldWait.SetActive(true);
            }
        }
        else
        {
            resurgencePage.Open(CurrStartZ + CurrRoadLeght - LastPoint);
        }
    }

    public void Closeitempage(bool reuse)
    {
        // reuse refreshes the item counts and resets their cooldowns before returning to the page
        // that opened this one.
        if (reuse)
        {
            clearUseItem(true);
        }
        if (itemPage)
        {
            itemPage.gameObject.SetActive(false);
        }
        if (pageBefor == 2)
        {
            winPage.gameObject.SetActive(true);
        }
        else if (pausePage)
        {
            pausePage.gameObject.SetActive(true);
        }
        
    }
    /// <summary>
    /// 使用掉落显示池
    /// </summary>
    /// <returns></returns>
    public Fight_EffectGrid GetEffectGrid()
    {
        // Finds the first grid that is not in use. If one is found it is moved to the end; if none
        // is free, a new inactive grid is appended. Either way the returned grid is the last
        // element.
        int index = -1;
        for (int i = 0; i < effectGridList.Count; i++)
        {
            if (!effectGridList[i].IsUsing)
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            GameObject game = GameObject.Instantiate(effectGridPreset);
            effectGridList.Add(game.GetComponent<Fight_EffectGrid>());
            game.transform.SetParent(effectparent);
            game.transform.localScale = Vector3.one;
            game.transform.localPosition = Vector3.zero;
            game.transform.localRotation = Quaternion.identity;
            game.SetActive(false);
        }
        else
        {
            Fight_EffectGrid grid = effectGridList[index];
            effectGridList.RemoveAt(index);
            effectGridList.Add(grid);
        }
        return effectGridList[effectGridList.Count - 1];
    }

    /// <summary>
    /// 新手准备完毕,刷新页面,开始小人小时
    /// </summary>
    public void ready()
    {
        // Starts a fresh run, then starts the player through the PlayerStart on the camera.
        Restart(false);
        CameraMove.instance.gameObject.GetComponent<PlayerStart>().Open();
    }
    public void initPageClose()
    {
        initPage.gameObject.SetActive(false);
    }

    public void goon()
    {
        acstart.gameObject.SetActive(true);
        fight.SetActive(true);
    }

    void OnApplicationFocus(bool value)
    {
        // Focus changes are ignored for types 3 and up and when focus returns. Losing focus while
        // already paused hides the start animation and reopens the pause page; losing it while
        // running goes through Pause.
        if (GameCache.FightType>=3)
        {
            return;
        }
        if (value)
        {
            return;
        }
        if (FightState.instance.gameState == GameState.Pause)
        {
            acstart.gameObject.SetActive(false);
            FightScene.instance.Pause();
            pausePage.Open(CurrRoadLeght + CurrStartZ - LastPoint);
        }
        else if(FightState.instance.gameState == GameState.Run)
        {
            Pause();
        }
    }
    /// <summary>
    /// 主动结束游戏
    /// </summary>
    public void GoMain()
    {
        // Clears the singletons and releases asset bundles, and resets timeScale to 1 so the main
        // scene starts at normal speed.
        instance = null;
        PresetPool.instance = null;
        AssetBundleManager.RunOver();
        Time.timeScale = 1;
        Application.LoadLevel("main");
    }

    public void ItemGet(int num, int type)
    {
        noteGet.Show(num, type);
    }
    public void OpenFly()
    {
        // The flight bar length is flySpeed times FlyTime, for example 20 × 5 gives 100.
        process.OpenReward(0, SpeedScript.instance.flySpeed * FightState.instance.FlyTime);
        Cover("nodark");
        jianglistart.SetActive(false);
    }
    public void FlyOver()
    {
        // After the flight, the bar shows road number RewardRoadIndex + 1, using that level's
        // createCount as its length.
        process.OpenNormal((GameItemRule.RewardRoadIndex + 1).ToString(), 0, GameData.roadLevels[GameItemRule.RewardRoadIndex].createCount);
        Cover("nodark");
        jiangliend.SetActive(false);
    }
    public void dead()
    {
        // Hides the wait overlay and ends the race for every runner.
        worldWait.SetActive(false);
        ui_World.SetAllDead();
    }
    PayChild pay;
    [SerializeField]
    RectTransform canvas;
    public void AddYinfuu()
    {
        // The pay popup is created once under the canvas and reused. AddYinfuu opens it with 1 and
        // AddCandyy with 2.
        if (pay == null)
        {
            GameObject tfUI = Instantiate(Resources.Load<GameObject>("UIPrefab/UI_5"));
            pay = tfUI.GetComponent<PayChild>();

            tfUI.transform.parent = canvas.transform;
            tfUI.transform.localPosition = Vector3.zero;
            tfUI.transform.localScale = Vector3.one;
            tfUI.GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            tfUI.transform.localRotation = Quaternion.identity;
        }
        pay.Open(1);
    }
    public void AddCandyy()
    {

        if (pay == null)
        {
            GameObject tfUI = Instantiate(Resources.Load<GameObject>("UIPrefab/UI_5"));
            pay = tfUI.GetComponent<PayChild>();

            tfUI.transform.parent = canvas.transform;
            tfUI.transform.localPosition = Vector3.zero;
            tfUI.transform.localScale = Vector3.one;
            tfUI.GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            tfUI.transform.localRotation = Quaternion.identity;
        }
        pay.Open(2);
    }
}
