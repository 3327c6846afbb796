/*
 * Runs the character screen, where the player pages through characters, previews a 3D model with
 * its suit and wing, and browses suit, wing or instrument lists in a scroll view. index picks the
 * character in GameData.player. indexChange rebuilds the model and calls YFClick, which fills
 * grids and opens the scroll rs. The scroll callbacks Back and YQBack look items up in grids by
 * position. IcoClick changes the previewed suit or wing and rebuilds the model. BackClick saves
 * the preview through LocalServer only when the character and the suit are owned. BuyRole and
 * BuyRoleResult add a new Role to GameCache.
 */
using System.Collections.Generic;
using System.Text;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 人物界面逻辑
/// </summary>
public class PlayerChild : UIChild
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened screen.
    /// </summary>
    public static PlayerChild instance;

    /// <summary>
    /// 界面图标按钮
    /// </summary>
    [SerializeField]
    Button YF;

    /// <summary>
    /// Tab button for the wing list. CBClick disables it while its list is shown.
    /// </summary>
    [SerializeField]
    Button CB;

    /// <summary>
    /// Tab button for the instrument list. YQClick disables it while its list is shown.
    /// </summary>
    [SerializeField]
    Button YQ;

    /// <summary>
    /// 图标父物体
    /// </summary>
    [SerializeField]
    Transform itemParent;
    /// <summary>
    /// 人物名字图片
    /// </summary>
    [SerializeField]
    Image nameImg;
    /// <summary>
    /// 玩家模型
    /// </summary>
    GameObject roleModel;
    /// <summary>
    /// 模型父物体
    /// </summary>
    [SerializeField]
    Transform modelParent;
    /// <summary>
    /// 按钮父物体
    /// </summary>
    [SerializeField]
    Transform btnParent;
    /// <summary>
    /// 购买模型的时候显示，未购买（角色）
    /// </summary>
    [SerializeField]
    public GameObject notBuy;
    /// <summary>
    /// 未购买但是可以抢先使用（角色）
    /// </summary>
    [SerializeField]
    Text playerPrice;
    /// <summary>
    /// 购买装扮
    /// </summary>
    [SerializeField]
    public GameObject wingShowBtn;
    /// <summary>
    /// Kept in the opposite active state to wingShowBtn by every tab method and by WingShowState.
    /// </summary>
    [SerializeField]
    public GameObject wingNotShowBtn;
    /// <summary>
    /// 物品信息提示
    /// </summary>
    [SerializeField]
    GameObject tip;
    [SerializeField]
    Transform tipPos;
    /// <summary>
    /// 提示信息
    /// </summary>
    [SerializeField]
    Text tipBody;
    public Transform buttonParent;
    List<Button> Btnlist = new List<Button>();
    int btnCount;
    /// <summary>
    /// Position in GameData.player of the character on show. PageChange wraps it, and every list,
    /// preview and purchase reads it.
    /// </summary>
    int index;
    /// <summary>
    /// 装扮
    /// </summary>
    public int suit;
    /// <summary>
    /// 五彩斑斓
    /// </summary>
    public int wing;
    /// <summary>
    /// Shown only on the instrument tab. goumai is shown on the suit and wing tabs.
    /// </summary>
    [SerializeField]
    GameObject hecheng;
    [SerializeField]
    GameObject goumai;
    [SerializeField]
    public Text jifen1;
    [SerializeField]
    public Text jiacheng;
    public GameObject roleGameObject;
    public GameObject choose;
    /// <summary>
    /// Supplies and takes back the ItemGrid instances. ClearList returns them before each list
    /// rebuild.
    /// </summary>
    private GameObjPool pool = new GameObjPool(false);

    List<GameObject> list = new List<GameObject>();
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// If the user's role matches no character, index stays 0. This loop has no break, so a
    /// repeated id ends on the last match, while Open stops at the first.
    /// </summary>
    void Start()
    {
        ShowBonus();
        for (int i = 0; i < GameData.player.Count; i++)
        {
            if (GameData.player[i].id == GameCache.user.role)
            {
                index = i;
            }
        }
        btnCount = GameData.musicMap.Count;
        // indexChange runs YFClick, so grids already holds the suit list when the focus loop below
        // reads it.
        indexChange();
        wingShowBtn.SetActive(false);
        wingNotShowBtn.SetActive(true);
        btnChange();
        choose.gameObject.SetActive(false);
        // Uses the dictionary indexer on GameCache.roles, so the user's current role must be a key
        // there. rs.Focus is called for every match, and the last match stays focused.
        for (int i = 0; i < grids.Count; i++)
        {
            if (grids[i].code == GameCache.roles[GameCache.user.role].suit)
            {
                rs.Focus(i);
            }
        }
    }

    /// <summary>
    /// 角色模型旋转
    /// </summary>
    /// <param name="value"></param>
    public void ModelRotation(float value)
    {
        if (roleModel)
            roleModel.transform.Rotate(Vector3.up * value);
    }
    /// <summary>
    /// Shows the saved equipment: the user's wing and the role's stored suit, not the preview
    /// fields. Instrument bonuses come back through the two ref locals from
    /// RefreshInstrumentsChild.
    /// </summary>
    public void ShowBonus()
    {
        Clothesandwing wingItem = GameData.goods[GameCache.user.wing];
        Clothesandwing suitItem = GameData.goods[GameCache.roles[GameCache.user.role].suit];
        float pointBonus = 0;//积分
        float flyBonus = 0;
        int instrumentPoint = 0;
        int instrumentFly = 0;
        GameCache.RefreshInstrumentsChild(ref instrumentPoint, ref instrumentFly);
        pointBonus = instrumentPoint;
        flyBonus = instrumentFly;
        // String concatenation goes left to right, but the float and the int are added first. So
        // pointBonus=5 and number=300 give "8%".
        jifen1.text = pointBonus + suitItem.number / 100 + "%";
        // The wing number is added without dividing. For example, flyBonus=2 and number=3 give
        // "5S".
        jiacheng.text = flyBonus + wingItem.number + "S";
    }

    /// <summary>
    /// 按钮切换的时候设置按钮是否可点击
    /// </summary>
    void btnChange()
    {
        for (int i = 0; i < Btnlist.Count; i++)
        {
            if (i == index)
            {
                Btnlist[i].interactable = false;
            }
            else
            {
                Btnlist[i].interactable = true;
            }
        }
    }

    /// <summary>
    /// 切换玩家
    /// </summary>
    public void indexChange()
    {
        if (roleModel)
        {
            Destroy(roleModel);
        }
        Player p = GameData.player[index];
        nameImg.sprite = ABLoader.LoadSprite(this, spriteType.Name, "name_" + p.id);
        if (GameCache.roles.ContainsKey(p.id))
        {
            roleModel = Instantiate<GameObject>(ABLoader.LoadModel(this, "act_" + p.id + "_" + GameCache.roles[p.id].suit));
            suit = GameCache.roles[p.id].suit;
            notBuy.SetActive(false);
        }
        else
        {
            roleModel = Instantiate<GameObject>(ABLoader.LoadModel(this, "act_" + p.id + "_" + p.clothesId));
            suit = p.clothesId;
            notBuy.SetActive(true);
        }
        wing = GameCache.user.wing;
        roleModel.transform.parent = modelParent;
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        // Every rebuilt model starts facing 180 degrees about Y, whatever rotation ModelRotation
        // gave the previous one.
        roleModel.transform.eulerAngles = new Vector3(0, 180, 0);
        // The wing asset is loaded by the wing's numeric code. It is hung under the model's
        // ModelInit.flyNormal at a fixed offset and 0.7 scale, and that node is then hidden.
        GameObject w = Instantiate<GameObject>(ABLoader.LoadModel(this, wing.ToString()));
        w.transform.parent = roleModel.GetComponent<ModelInit>().flyNormal;
        w.transform.localPosition = new Vector3(.23f, .67f, -.89f);
        w.transform.localScale = Vector3.one * 0.7f;
        w.transform.localRotation = Quaternion.identity;
        roleModel.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(false); 
        // Rebuilds the outfit grid for the new character, and the buy panel shows the suit on show.
        YFClick();
        // Runs even when YFClick found no grid whose code equals suit, so the buy panel always
        // ends on the character's suit.
        BuyGrid.instance.set(index, suit, new GridClick(IcoClick));
        choose.gameObject.SetActive(false);
    }
    /// <summary>
    /// Static, so the value outlives the screen. Only WingShowState writes it, and the tab methods
    /// set wing visibility without reading it.
    /// </summary>
    static bool wingShow = true;
    /// <summary>
    /// 设置五彩斑斓的显示状态
    /// </summary>
    /// <param name="value"></param>
    public void WingShowState(bool value)
    {
        wingShow = value;
        wingShowBtn.SetActive(wingShow);
        wingNotShowBtn.SetActive(!wingShow);
        roleModel.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(wingShow);
    }
    /// <summary>
    /// 物品页面切换
    /// </summary>
    /// <param name="right"></param>
    public void PageChange(bool right)
    {
        if (right)
        {
            if (index == GameData.player.Count - 1)
            {
                index = 0;
            }
            else
            {
                index++;
            }
        }
        else
        {
            if (index == 0)
            {
                index = GameData.player.Count - 1;
            }
            else
            {
                index--;
            }
        }
        indexChange();
    }
    /// <summary>
    /// 关闭之后继续显示
    /// </summary>
    public override void Open()
    {

        gameObject.SetActive(true);
        for (int i = 0; i < GameData.player.Count; i++)
        {
            if (GameData.player[i].id == GameCache.user.role)
            {
                index = i;
                break;
            }
        }
        indexChange();
        YFClick();
        SetIndex();
      ShowBonus();
        choose.gameObject.SetActive(false);
        for (int i = 0; i < grids.Count; i++)
        {
            if (grids[i].code == GameCache.roles[GameCache.user.role].suit)
            {
                rs.Focus(i);
            }
        }
    }


    /// <summary>
    /// Only reactivates the screen. The index, model and list from the last visit are kept.
    /// </summary>
    public override void Open(object data)
    {
        gameObject.SetActive(true);
        SetIndex();
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BackClick()
    {
        if (GameCache.roles.ContainsKey(GameData.player[index].id))
        {
            if (GameCache.suitWing.Contains(suit))
            {
                //更改配置
                if (GameData.player[index].id != GameCache.user.role || GameCache.roles[GameCache.user.role].suit != suit)
                {
                    GameCache.user.role = GameData.player[index].id;
                    // user.role was just set to a key confirmed by ContainsKey above, so the
                    // indexer finds it.
                    GameCache.roles[GameCache.user.role].suit = suit;
                    LocalServer.Instance.SetModel("User", GameCache.user);
                    LocalServer.Instance.SetModel("Role_" + GameCache.user.role, GameCache.roles[GameCache.user.role]);
                }
                if (GameCache.suitWing.Contains(wing))
                {
                    // Saved whenever the wing is owned, even if it equals the stored wing.
                    GameCache.user.wing = wing;
                    LocalServer.Instance.SetModel("User", GameCache.user);
                }
                GameData.RoleChange();
            }
        }
        UIRoot.Instance.Close(Code, CloseType.OTHER);
    }
    //点击装扮按钮 切换物品
    public void YFClick()
    {
        wingShowBtn.SetActive(false);
        wingNotShowBtn.SetActive(true);
        hecheng.gameObject.SetActive(false);
        goumai.gameObject.SetActive(true);
        YF.interactable = false;
        CB.interactable = true;
        YQ.interactable = true;
        ClearList();
        foreach (var item in GameData.goods.Keys)
        {
            if (GameData.goods[item].roleId == GameData.player[index].id && GameData.goods[item].type == 1)
            {
                GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/ItemGrid"), null);
                gridObjects.Add(go);
                ItemGrid grid = go.GetComponent<ItemGrid>();
                grid.set(index, item, new GridClick(IcoClick));
                grid.draw(suit == item);
            }
        }
        GameObject[] gos = new GameObject[gridObjects.Count];
        for (int i = 0; i < gridObjects.Count; i++)
        {
            gos[i] = gridObjects[i];
            grids.Add(gridObjects[i].GetComponent<ItemGrid>());
        }
        // gridObjects and grids are filled in the same order, so the index the scroll returns matches
        // grids.
        rs.Open(gos, Back);
        // Focuses the first grid whose code equals suit and points the buy panel at it. If none
        // matches, neither happens.
        for (int i = 0; i < gridObjects.Count; i++)
        {
            if (gridObjects[i].GetComponent<ItemGrid>().code == suit)
            {
                rs.Focus(i);
                BuyGrid.instance.set(index, gridObjects[i].GetComponent<ItemGrid>().code, new GridClick(IcoClick));
                break;
            }
        }
        // Only gridObjects is cleared. grids must keep the items for the Back/YQBack lookups by index.
        gridObjects.Clear();
    }
    /// <summary>
    /// Scroll callback. i indexes grids. It shows the selection, then works out the bonus texts
    /// again from the current wing and suit.
    /// </summary>
    private void Back(int i)
    {
        selectedCode = grids[i].code;
        BuyGrid.instance.set(index, selectedCode, new GridClick(IcoClick));
        grids[i].IcoClick();
        Clothesandwing wingItem = GameData.goods[wing];
        Clothesandwing suitItem = GameData.goods[suit];
        float pointBonus = 0;//积分
        float flyBonus = 0;
        int instrumentPoint = 0;
        int instrumentFly = 0;
        GameCache.RefreshInstrumentsChild(ref instrumentPoint, ref instrumentFly);
        pointBonus = instrumentPoint;
        flyBonus = instrumentFly;
        jifen1.text = pointBonus + suitItem.number / 100 + "%";
        jiacheng.text = flyBonus + wingItem.number + "S";
    }

    /// <summary>
    /// Wing tab. It lists goods of type 2 that belong to the shown character or have roleId -1,
    /// meaning they are offered to every character. It shows wingShowBtn and marks the current
    /// wing.
    /// </summary>
    public void CBClick()
    {
        wingShowBtn.SetActive(true);
        wingNotShowBtn.SetActive(false);
        hecheng.gameObject.SetActive(false);
        goumai.gameObject.SetActive(true);
        YF.interactable = true;
        CB.interactable = false;
        YQ.interactable = true;
        ClearList();
        foreach (var item in GameData.goods.Keys)
        {
            if ((GameData.goods[item].roleId == GameData.player[index].id || GameData.goods[item].roleId == -1) && GameData.goods[item].type == 2)
            {
                GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/ItemGrid"), null);
                gridObjects.Add(go);
                ItemGrid grid = go.GetComponent<ItemGrid>();
                grid.set(index, item, new GridClick(IcoClick));
                grid.draw(wing == item);
            }
        }
        GameObject[] gos = new GameObject[gridObjects.Count];
        for (int i = 0; i < gridObjects.Count; i++)
        {
            gos[i] = gridObjects[i];
            grids.Add(gridObjects[i].GetComponent<ItemGrid>());
        }
        rs.Open(gos, Back);
        for (int i = 0; i < gridObjects.Count; i++)
        {
            if (gridObjects[i].GetComponent<ItemGrid>().code == wing)
            {
                rs.Focus(i);
                BuyGrid.instance.set(index, gridObjects[i].GetComponent<ItemGrid>().code, new GridClick(IcoClick));
                break;
            }
        }
        gridObjects.Clear();
    }

    /// <summary>
    /// Instrument tab. It lists every key of GameData.musicMap whatever the character, through
    /// musicSet rather than set. Nothing is marked or focused, and picks go to YQBack.
    /// </summary>
    public void YQClick()
    {
        wingShowBtn.SetActive(false);
        wingNotShowBtn.SetActive(true);
        hecheng.gameObject.SetActive(true);
        goumai.gameObject.SetActive(false);
        YQ.interactable = false;
        YF.interactable = true;
        CB.interactable = true;
        ClearList();
        foreach (var item in GameData.musicMap.Keys)
        {
            GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/ItemGrid"), null);
            gridObjects.Add(go);
            ItemGrid grid = go.GetComponent<ItemGrid>();
            grid.musicSet(index, item, new GridClick(IcoClick));
        }
        GameObject[] gos = new GameObject[gridObjects.Count];
        for (int i = 0; i < gridObjects.Count; i++)
        {
            gos[i] = gridObjects[i];
            grids.Add(gridObjects[i].GetComponent<ItemGrid>());
        }
        rs.Open(gos, YQBack);
        gridObjects.Clear();
    }


    /// <summary>
    /// Only one text changes. A type 1 instrument sets the points text, and any other type sets the
    /// fly text. The instrument's zynumber replaces the bonus from RefreshInstrumentsChild rather
    /// than being added to it.
    /// </summary>
    private void YQBack(int i)
    {
        int musicId = 0;
        musicId = grids[i].code;
        hecheng.gameObject.SetActive(true);
        goumai.gameObject.SetActive(false);
        Clothesandwing wingItem = GameData.goods[wing];
        Clothesandwing suitItem = GameData.goods[suit];
        GameData.musicMap.TryGetValue(musicId, out instruments);
        if (instruments.type == 1)
        {
            // For example, zynumber=500 and suit number=300 give 5+3, which is "8%".
            jifen1.text = instruments.zynumber / 100 + suitItem.number / 100 + "%";
        }
        else
        {
            // For example, zynumber=2 and wing number=3 give "5S".
            jiacheng.text = instruments.zynumber + wingItem.number + "S";
        }
    }

    /// <summary>
    /// Returns all pooled objects and also empties grids. After this, scroll indices from the
    /// previous list no longer map to anything.
    /// </summary>
    private void ClearList()
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            pool.Destory(list[i]);
        }
        list.Clear();

        for (int i = gridObjects.Count - 1; i >= 0; i--)
        {
            pool.Destory(gridObjects[i]);
        }
        gridObjects.Clear();
        grids.Clear();
    }

    public void LeftClick(){
        PageChange(false);
    }
    public void RightClick()
    {
        PageChange(true);
    }
    /// <summary>
    /// Callback given to every ItemGrid and to BuyGrid. It fills the tip text, sets suit or wing to
    /// value and rebuilds the model with its wing. The tip panel itself is not activated here.
    /// </summary>
    void IcoClick(int value, Vector3 pos)
    {
        Clothesandwing clothesandwing = GameData.goods[value];
        tipBody.text = clothesandwing.name + "\n" + clothesandwing.description;
        if (Tool.GetCode(value) == ItemCode.wudi)
        {
            suit = value;
        }
        else
        {
            wing = value;
        }
        // The old model is destroyed and a new one instantiated on every pick, wing model
        // included.
        if (roleModel)
        {
            Destroy(roleModel);
        }
        Player p = GameData.player[index];
        // Built from suit as it stands after the GetCode check above. The type check below only
        // assigns suit or wing again and decides whether the wing node shows.
        roleModel = Instantiate<GameObject>(ABLoader.LoadModel(this, "act_" + p.id + "_" + suit));
        roleModel.transform.parent = modelParent;
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        roleModel.transform.eulerAngles = new Vector3(0, 180, 0);
        GameObject w = Instantiate<GameObject>(ABLoader.LoadModel(this, wing.ToString()));
        w.transform.parent = roleModel.GetComponent<ModelInit>().flyNormal;

        w.transform.localPosition = new Vector3(.23f, .67f, -.89f);
        w.transform.localScale = Vector3.one * 0.7f;
        w.transform.localRotation = Quaternion.identity;

        // A type 1 item hides the wing node. Any other type shows it and switches the two wing
        // buttons to the shown state.
        if (clothesandwing.type == 1)
        {
            suit = value;

            roleModel.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(false);
        }
        else
        {
            wing = value;

            roleModel.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(true);
            wingShowBtn.gameObject.SetActive(true);
            wingNotShowBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击空白处关闭tip
    /// </summary>
    public void TipClose()
    {
        tip.SetActive(false);
    }
    /// <summary>
    /// 购买角色
    /// </summary>
    public void BuyRole()
    {
        if (GameCache.user.Note < GameData.player[index].price)
        {
            ImageShow.instance.Open(1);
            return;
        }
        GameCache.user.UseNote(GameData.player[index].price);
        GameCache.suitWing.Add(GameData.player[index].clothesId);
        Role r = new Role();
        r.suit = GameData.player[index].clothesId;
        r.roleId = GameData.player[index].id;
        // Dictionary.Add throws if the id is already a key, so this must only run for a character
        // not yet in GameCache.roles.
        GameCache.roles.Add(GameData.player[index].id, r);
        LocalServer.Instance.SetModel("Role_" + GameData.player[index].id, GameCache.roles[GameData.player[index].id]);
        StringBuilder s = new StringBuilder();
        int i = 0;
        // Joins the owned ids with commas and no trailing comma. For example, keys 1, 3 and 5 give
        // "1,3,5".
        foreach (var item in GameCache.roles.Keys)
        {
            s.Append(item);
            if (i < GameCache.roles.Count - 1)
            {
                s.Append(",");
            }
            i++;
        }
        LocalServer.Instance.SetString("RoleIDS", s.ToString());
        notBuy.SetActive(false);
        ImageShow.instance.Open(0);
        // When the buy panel's price label reads 默认, the panel is switched to the equipped
        // display: the have label shows and the price and its icon are hidden.
        if (BuyGrid.instance.price.text == "默认")
        {
            BuyGrid.instance.have.text = "已装备";
            BuyGrid.instance.price.text = "装备";
            BuyGrid.instance.priceIco.gameObject.SetActive(false);
            BuyGrid.instance.price.gameObject.SetActive(false);
            BuyGrid.instance.have.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 购买回调
    /// </summary>
    /// <param name="value"></param>
    public void BuyRoleResult(ResultDTO<object> value)
    {
        if (value.state == 0)
        {
            BuyGrid.instance.priceIco.gameObject.SetActive(false);
            GameCache.user.UseNote(GameData.player[index].price);
            GameCache.suitWing.Add(GameData.player[index].clothesId);
            Role r = new Role();
            r.suit = GameData.player[index].clothesId;
            r.roleId = GameData.player[index].id;
            GameCache.roles.Add(GameData.player[index].id, r);
            notBuy.SetActive(false);
            YFClick();
            ImageShow.instance.Open(0);
        }
        else
        {
            ImageShow.instance.Open(5);
        }

    }
    public void Hecehng()
    {
        // Opens the HouseMusic screen before closing this one.
        UIRoot.Instance.Open((int)UIType.HouseMusic);
        UIRoot.Instance.Close(Code, CloseType.OTHER);
    }

    void OnDestroy()
    {
        instance = null;

    }
    int selectedCode;
    /// <summary>
    /// ItemGrid components in the order the scroll received them. Back and YQBack index into it,
    /// and each tab rebuilds it.
    /// </summary>
    List<ItemGrid> grids = new List<ItemGrid>();
    public ReScroll rs;
    /// <summary>
    /// Holds a tab's new grids only while the scroll array is built. It is cleared at the end of
    /// each tab method.
    /// </summary>
    List<GameObject> gridObjects = new List<GameObject>();
    List<Button> btnlist = new List<Button>();
    /// <summary>
    /// Last instrument looked up by YQBack through TryGetValue.
    /// </summary>
    public Instruments instruments;

}
