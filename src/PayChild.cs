/*
 * Runs the purchase screen, which lists pay offers for one currency tab or the special offers tab.
 * Open(data) takes the starting tab as an int, and each tab click marks its own button
 * non-interactable, sets type and rebuilds the list. ItemList and SpecialOffer destroy the
 * previous grids before creating new ones under itemParent, so only one tab's grids exist at a
 * time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;

public class PayChild: UIChild
{
    [SerializeField]
    private Button YF;
    [SerializeField]
    private Button YB;
    [SerializeField]
    private Button LB;
    [SerializeField]
    private Transform itemParent;
    [SerializeField]
    GameObject waiting;
    /// <summary>
    /// 1 selects the YF tab, any other value passed to Open selects YB with type 2.
    /// </summary>
    private int type;
    GameObjPool pool = new GameObjPool(false);
    List<GameObject> list = new List<GameObject>();
    List<GameObject> tejiaList = new List<GameObject>();
    public override void Open(){
    }
    public override void Open(object data){
        // data must be a boxed int or the cast throws.
        this.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -96);
        type = (int)data;
        waiting.SetActive(false);
        this.gameObject.SetActive(true);
        if (type == 1){
            YFClick();
        } else {
            YBClick();
        }
        base.SetIndex();
    }
    private void ItemList(){
        ClearSpecialList();
        ClearList();
        // Only offers whose type matches the current tab get a grid.
        foreach (Pay p in GameData.pay.Values){
            if (p.type == type){
                GameObject go = pool.Create(Resources.Load("UIPrefab/PayGrid") as GameObject);
                go.transform.SetParent(itemParent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition=Vector3.zero;
                PayGrid pg = go.GetComponent<PayGrid>();
                pg.set(p.id, this);
                list.Add(go);
            }
        }
    }
    private void SpecialOffer() {
        ClearSpecialList();
        foreach (Tejia t in GameData.sp.Values) {
            // Offers whose id is in GameCache.onceBuy are left out of the list.
            if (GameCache.onceBuy.Contains(t.id)) {
                continue;
            }
            GameObject go = pool.Create(Resources.Load("UIPrefab/SpecialPayGrid") as GameObject);
            go.transform.SetParent(itemParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            SpecialPayGrid pg = go.GetComponent<SpecialPayGrid>();
            pg.SPset(t.id, this);
            tejiaList.Add(go);
        }
        ClearList();
    }
    private void ClearList(){
        for (int i = 0; i < list.Count; i++){
            // Grids are destroyed here, not handed back to the pool.
            Destroy(list[i].gameObject);
        }
        list.Clear();
    }
    private void ClearSpecialList() {
        for (int i = 0; i < tejiaList.Count; i++) {
            Destroy(tejiaList[i].gameObject);
        }
        tejiaList.Clear();
    }
    public void YFClick(){
        YF.interactable = false;
        YB.interactable = true;
        LB.interactable = true;
        type = 1;
        ItemList();
    }
    public void YBClick(){
        YF.interactable = true;
        YB.interactable = false;
        LB.interactable = true;
        type = 2;
        ItemList();
    }
    public void LBClick() {
        LB.interactable = false;
        YB.interactable = true;
        YF.interactable = true;
        SpecialOffer();
    }
    public void backClick(){
        // In the main UI the screen closes through UIRoot with its Code. Otherwise, inside a
        // fight, a dead player gets the win panel before this screen hides.
        if (UIRoot.Instance != null) {
            UIRoot.Instance.Close(Code);
        } else if (Fight_UI.instance != null) {
            if (FightState.instance.gameState==GameState.Dead){
                Fight_UI.instance.OpenWin();
            }
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Wait and DisWait show and hide the waiting overlay.
    /// </summary>
    public void Wait() {
        waiting.SetActive(true);
    }
    public void DisWait() {
        waiting.SetActive(false);
    }
}
