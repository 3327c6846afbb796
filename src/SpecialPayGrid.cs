/*
 * Fills one discounted bundle entry from GameData.sp and starts its purchase. SPset stores the
 * bundle and its parent, then writes three reward slots plus the original and special prices.
 * SPset must run before Buy, which reads the stored bundle. After payment, the callback refreshes
 * money, opens ImageShow 0 and hides the entry unless the bundle id is 20104.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特价礼包的ui控制类
/// </summary>
public class SpecialPayGrid : MonoBehaviour
{
    [SerializeField]
    Text text1;
    [SerializeField]
    Image image1;
    [SerializeField]
    Text number1;

    [SerializeField]
    Text text2;
    [SerializeField]
    Image image2;
    [SerializeField]
    Text number2;

    [SerializeField]
    Text text3;
    [SerializeField]
    Image image3;
    [SerializeField]
    Text number3;

    [SerializeField]
    Text text4;
    [SerializeField]
    Text text5;

    PayChild par;//购买界面的主界面
    Tejia tj;//购买对象的实体类

    /// <summary>
    /// 特价购买的ui控制
    /// </summary>
    /// <param name="code"></param>
    /// <param name="pc"></param>
    public void SPset(int code, PayChild pc)
    {
        par = pc;
        // Names, Numbers and Jianglis are read at indexes 0 to 2, so each needs at least three
        // entries.
        Tejia tj = GameData.sp[code];
        this.tj = tj;
        text1.text = Tool.GetString(tj.Names[0]);
        text2.text = Tool.GetString(tj.Names[1]);
        text3.text = Tool.GetString(tj.Names[2]);
        number1.text = tj.Numbers[0] + "";
        number2.text = tj.Numbers[1] + "";
        number3.text = tj.Numbers[2] + "";
        // A count of exactly 1 hides its number label; the check compares the label text against
        // "1".
        if (number1.text == 1 + "")
        {
            number1.gameObject.SetActive(false);
        }
        if (number2.text == 1 + "")
        {
            number2.gameObject.SetActive(false);
        }
        if (number3.text == 1 + "")
        {
            number3.gameObject.SetActive(false);
        }
        image1.sprite = ABLoader.LoadSprite(this, spriteType.Item, tj.Jianglis[0] + "");
        image2.sprite = ABLoader.LoadSprite(this, spriteType.Item, tj.Jianglis[1] + "");
        image3.sprite = ABLoader.LoadSprite(this, spriteType.Item, tj.Jianglis[2] + "");

        text4.text = Tool.GetString("原价{0}元", tj.jiage);
        text5.text = Tool.GetString("特价{0}元", tj.xianjia);
    }
    public void Buy()
    {
        // Passes the special price, not the original one, together with the bundle id and name.
        TimeTick.instance.PayOrder(tj.xianjia, tj.id, tj.name, PayCallBack);
    }

    private void PayCallBack()
    {
        if (tj.id != 20104)
        {
            gameObject.SetActive(false);
        }
        GameData.MoneyRefresh();
        ImageShow.instance.Open(0);
    }
}
