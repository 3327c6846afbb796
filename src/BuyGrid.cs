/*
 * Shop cell for one wing or clothing item (set) or one instrument (musicSet), showing either a
 * price with its currency icon or an equipped label. set and musicSet store the item code and the
 * click callback, and IcoClick hands that code and the cell position to the callback. Buy checks
 * role ownership and balance, grants the item, charges the currency, saves the user and refreshes
 * the money and bonus texts. Every Awake overwrites the static instance, which Buy reads.
 */
using AceEngine.Network;
using AceEngine.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyGrid : MonoBehaviour
{

    /// <summary>
    /// Holds the BuyGrid that ran Awake last, so Buy can read a different cell's price label than
    /// the one being bought.
    /// </summary>
    public static BuyGrid instance;
    [SerializeField]
    public Text price;
    [SerializeField]
    public Image priceIco;

    public int code;
    [SerializeField]
    public Text have;

    private GridClick call;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// index must be a valid position in GameData.player; code is looked up in GameData.goods both
    /// here and in Buy.
    /// </summary>
    public void set(int index, int code, GridClick call)
    {
        Clothesandwing cw = GameData.goods[code];
        price.text = cw.price + "";
        this.call = call;
        this.code = code;
        // priceType 1 is paid in notes (Buy charges UseNote); any other value shows the other icon
        // and is paid in candy.
        if (cw.priceType == 1)
        {
            priceIco.sprite = Resources.Load<Sprite>("Sprite/yf");
        }
        else
        {
            priceIco.sprite = Resources.Load<Sprite>("Sprite/mo");
        }

        // An item already in suitWing hides the price and icon and shows only the equipped label.
        if (GameCache.suitWing.Contains(code))
        {
            price.text = Tool.GetString("已装备");
            price.gameObject.SetActive(false);
            priceIco.gameObject.SetActive(false);
            have.gameObject.SetActive(true);
            have.text = Tool.GetString("已装备");
        }
        else
        {
            // A code equal to the player's default clothesId gets the default label, and while
            // notBuy is inactive the fixed code 12001 is added to suitWing.
            if (GameData.player[index].clothesId == code)
            {
                price.text = Tool.GetString("默认");
                if (!PlayerChild.instance.notBuy.activeSelf)
                {//拥有改道具时候将翅膀加上
                    // GetString with no extra arguments returns its text unchanged, so this
                    // literal comparison holds right after the assignment above.
                    if (price.text == "默认")
                    {
                        GameCache.suitWing.Add(12001);
                    }
                }
            }
            priceIco.gameObject.SetActive(true);
            price.gameObject.SetActive(true);
            have.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Instruments always use the mo icon at twice their number, so number 15 shows 30; ownership
    /// comes from GameCache.items instead of suitWing.
    /// </summary>
    public void musicSet(int code, GridClick call)
    {
        Instruments instru = GameData.musicMap[code];
         priceIco.sprite = Resources.Load<Sprite>("Sprite/mo");
        price.text = instru.number * 2 + "";
        this.call = call;
        this.code = code;


        if (GameCache.items.ContainsKey(code))
        {
            price.text = Tool.GetString("已装备");
            price.gameObject.SetActive(false);
            priceIco.gameObject.SetActive(false);
            have.gameObject.SetActive(true);
            have.text = Tool.GetString("已装备");
        }
        else
        {
            priceIco.gameObject.SetActive(true);
            price.gameObject.SetActive(true);
            have.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Passes this cell's code and world position to the callback stored by set or musicSet; before
    /// either has run, call is null and the invocation throws.
    /// </summary>
    public void IcoClick()
    {
        call(code, this.transform.position);
    }

    public void draw(bool value)
    {
        if (value)
        {
            have.text = Tool.GetString("已装备");
        }
        else
        {
            have.text = Tool.GetString("已装备");
        }
    }
    
    /// <summary>
    /// Every check returns before any state changes, so a refused purchase leaves GameCache and the
    /// labels as they were.
    /// </summary>
    public void Buy()
    {
        // Equipped cells stop here; the literal matches because GetString returned the text
        // unchanged.
        if (price.text == "已装备")
        {
            return;
        }
        // A roleId of -1 skips the role check; any other roleId must already be a key in
        // GameCache.roles.
        if (!GameCache.roles.ContainsKey(GameData.goods[code].roleId)&& GameData.goods[code].roleId != -1)
        {
            return;
        }
        Clothesandwing cw = GameData.goods[code];
        // A shortfall opens ImageShow message 1 for notes or 9 for candy and charges nothing.
        if (cw.priceType == 1)
        {
            if (GameCache.user.Note < GameData.goods[code].price)
            {
                ImageShow.instance.Open(1);
                return;
            }
        }
        else
        {
            if (GameCache.user.Candy < GameData.goods[code].price)
            {
                ImageShow.instance.Open(9);
                return;
            }
        }

        // The item is granted first, then the matching currency is deducted and the spend is
        // reported to analytics under that currency's name.
        GameCache.AddItem(new RewardDTO() { code = code, count = 1 });
        if (cw.priceType == 1)
        {
            GameCache.user.UseNote(cw.price);
            SDKUnityCore.DP_UseCurrency("Player", "金币",cw.price);
            SDKUnityCore.DP_BuyCurrency("金币",1,cw.name,cw.price);
        }
        else
        {
            GameCache.user.UseCandy(cw.price);
            SDKUnityCore.DP_UseCurrency("Player", "蘑菇", cw.price);
            SDKUnityCore.DP_BuyCurrency("蘑菇", 1, cw.name, cw.price);
        }
        // Saves the changed balance under the User key.
        LocalServer.Instance.SetModel(StringConst.User, GameCache.user);


        price.text = Tool.GetString("已装备");
        ImageShow.instance.Open(0);
        price.gameObject.SetActive(false);
        priceIco.gameObject.SetActive(false);
        have.gameObject.SetActive(true);
        have.text = Tool.GetString("已装备");
        GameData.MoneyRefresh();
        // Updates PlayerChild's bonus text from the refreshed instrument totals: type 1 adds
        // number/100 to jifen and appends %, other types add number to run and append S, so run 3
        // with number 2 shows 5S.
        if (!instance.price.gameObject.activeSelf)
        {
            Clothesandwing c = GameData.goods[code];
            float pointRate = 0f;
            float startTime = 0f;
            int jifen = 0;
            int run = 0;
            GameCache.RefreshInstrumentsChild(ref jifen, ref run);
            pointRate += jifen;
            startTime = run;
            if (c.type == 1)
            {
                PlayerChild.instance.jifen1.text = pointRate + c.number / 100 + "%";
            }
            else
            {
                PlayerChild.instance.jiacheng.text = (startTime + c.number) + "S";
            }
        }
        MissionManager.instance.CheckTasks(TaskType.OwnWing, 1, -1);
    }

    /// <summary>
    /// Completion for a server purchase result: false shows message 5 and stops; true records the
    /// code in suitWing, registers a Role when the item is a player's default clothing, charges the
    /// currency and switches the cell to equipped.
    /// </summary>
    private void BuyBack(ResultDTO<bool> value)
    {
        if (value.result == false)
        {
            ImageShow.instance.Open(5);
            return;
        }

        Clothesandwing c = GameData.goods[code];
        GameCache.suitWing.Add(code);
        // A player definition matching both roleId and default clothesId adds a new Role wearing
        // this suit.
        for (int ii = 0; ii < GameData.player.Count; ii++)
        {
            if (c.roleId == GameData.player[ii].id && c.id == GameData.player[ii].clothesId)
            {
                Role role = new Role();
                role.roleId = c.roleId;
                role.suit = c.id;
                GameCache.roles.Add(c.roleId, role);
            }
        }
        if (c.priceType == 1)
        {
            GameCache.user.UseNote(c.price);

        }
        else
        {
            GameCache.user.UseCandy(c.price);
        }

        GameData.MoneyRefresh();


        price.text = "已装备";
        ImageShow.instance.Open(0);
        price.gameObject.SetActive(false);
        priceIco.gameObject.SetActive(false);
        have.gameObject.SetActive(true);
        have.text = "已装备";
    }
}
