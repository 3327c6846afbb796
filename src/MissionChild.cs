/*
 * Runs a task window with two tabs, daily missions and achievements, that lists MissionManager's
 * data as pooled MissionGrid rows. Refresh switches the tab: it clears the rows, stops any build
 * in progress, sets which panels and tab buttons show and starts later, which fills itemParent.
 * refreshTip sets the tab markers and can rebuild the achievement tab. MissionGrid reaches this
 * window through the static instance, which is set in Start and nulled on destroy.
 */
using UnityEngine;

using System.Collections.Generic;
using AceUnityTool.engineEx.UI.layout;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine.UI;


//临时备注：任务界面
#region ...
public class MissionChild : UIChild
{
    [SerializeField]
    private RectTransform itemParent;
    [SerializeField]
    private Button daybtn;
    [SerializeField]
    private Button achibtn;
    [SerializeField]
    private GameObject tipachi;
    [SerializeField]
    private GameObject tipday;
    [SerializeField]
    private GameObject overtip;

    public static MissionChild instance;
    [SerializeField]
    private GameObject renwu;
    [SerializeField]
    private GameObject chengjiu;
    [SerializeField]
    private GameObject jifen;
    [SerializeField]
    public Text jifenText;

    private void Start() {
        instance = this;
    }

    public List<GameObject> list = new List<GameObject>();
    private GameObjPool pool = new GameObjPool();

    public override void Open() {
        gameObject.SetActive(true);
        SetIndex();
        // refreshTip(true) builds the achievement tab, and the next line replaces it with the
        // daily tab, so the window opens on daily missions.
        refreshTip(true);
        Refresh(0);
        //填入积分
        jifenText.text = (MissionManager.instance.GetAchiRate() * 100) + "%";
    }

    /// <summary>
    /// Opening with data only shows the window and hides overtip; no rows are built.
    /// </summary>
    public override void Open(object data) {
        gameObject.SetActive(true);
        overtip.SetActive(false);
        SetIndex();
    }

    private void OnDestroy() {
        instance = null;
    }
    /// <summary>
    /// reset表示是否重置成就界面
    /// </summary>
    /// <param name="reset"></param>
    public void refreshTip(bool reset) {

        List<Mission> achiList = MissionManager.instance.AchievementMissions;
        // Only the first achievement is checked, and an empty list hides the marker.
        if (achiList.Count > 0 && achiList[0].Complete) {
            tipachi.SetActive(true);
        } else {
            tipachi.SetActive(false);
        }

        if (MissionManager.instance.chekDaycom()) {
            tipday.SetActive(true);
        } else {
            tipday.SetActive(false);
        }

        if (reset) {
            Refresh(1);
        }
    }

    public void Refresh(int index) {
        // Clearing and stopping first keeps rows from a half-finished build out of the new tab.
        Clear();
        StopAllCoroutines();
        // Index 0 is the daily tab and any other value is the achievement tab. The current tab's
        // button is disabled.
        if (index == 0) {
            jifen.gameObject.SetActive(false);
 
            renwu.gameObject.SetActive(true);
            chengjiu.gameObject.SetActive(false);
            daybtn.interactable = false;
            achibtn.interactable = true;
        } else {

           
            renwu.gameObject.SetActive(false);
            chengjiu.gameObject.SetActive(true);
            daybtn.interactable = true;
            achibtn.interactable = false;
            jifen.gameObject.SetActive(true);
        }
        StartCoroutine(later(index));
    }

    private IEnumerator later(int index) 
    {
        // The daily branch has no yield, so all its rows are built within the StartCoroutine call.
        if (index == 0) {
            Mission[] missions = MissionManager.instance.DayMissions;
            for (int i = 0; i < missions.Length; i++) {
                GameObject go = pool.Create(Resources.Load("UIPrefab/MissionGrid") as GameObject, null);
                go.transform.SetParent(itemParent);
                list.Add(go);
                go.GetComponent<MissionGrid>().Open(missions[i]);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        } else {
            List<Mission> missioonlist = MissionManager.instance.AchievementMissions;
          
            for (int i = 0; i < missioonlist.Count; i++) {
                GameObject go = pool.Create(Resources.Load("UIPrefab/MissionGrid") as GameObject, null);
                go.transform.SetParent(itemParent);
              
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                list.Add(go);
                go.GetComponent<MissionGrid>().Open(missioonlist[i]);
                // The loop yields after rows 0, 5, 10 and so on. With 12 achievements the frames
                // get row 0, then rows 1–5, then rows 6–10, then row 11.
                if (i % 5 == 0) {
                    yield return 0;
                }
            }

            // Finished achievements follow the open ones and use the id-based Open, which shows
            // them as already claimed.
            List<int> overList = MissionManager.instance.OverAchievemnets;
            for (int i = 0; i < overList.Count; i++) {
                GameObject go = pool.Create(Resources.Load("UIPrefab/MissionGrid") as GameObject, null);
                go.transform.SetParent(itemParent);

                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                list.Add(go);
                
                go.GetComponent<MissionGrid>().Open(MissionManager.instance.OverAchievemnets[i]);
                if (i % 5 == 0) {
                    yield return 0;
                }
            }
        }
    }

    private void Clear() {
        for (int i = 0; i < list.Count; i++) {
            pool.Destory(list[i]);
        }
        list.Clear();
    }

    public void backClick() {


        // The main scene's mission marker is set from checkAchcom before the window closes with
        // its history cleared.
        if (MissionManager.instance.checkAchcom()) {
            MainScene.Instance.missionTip.SetActive(true);
        } else {
            MainScene.Instance.missionTip.SetActive(false);
        }
        Clear();
        UIRoot.Instance.Close(Code, CloseType.CleanHistory);
    }
}
#endregion
