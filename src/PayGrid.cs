/*
 * Shows one pay offer and starts its purchase. set(code, pc) reads the offer from GameData.pay,
 * fills amount, price, icon and label, and keeps the offer for Buy. Buy passes price, id and name
 * to TimeTick.PayOrder, whose callback refreshes money and opens message 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class PayGrid: MonoBehaviour{
    [SerializeField]
    private Image ico;
    [SerializeField]
    private InputField count;
    [SerializeField]
    private Text price;
    [SerializeField]
    private Button btn;
    [SerializeField]
    private Text name;
    private PayChild par;
    private Pay p;
    public void set(int code,PayChild pc){
        par = pc;
        // An indexer lookup, so an unknown code throws KeyNotFoundException.
        Pay pay = GameData.pay[code];
        this.p = pay;
        count.text = pay.count.ToString();
        price.text = Tool.GetString("{0}元", pay.price);
        Debug.Log(price.text);
        // Type 1 uses the yf sprite; every other type uses the mo sprite.
        if (pay.type == 1){
            ico.sprite = Resources.Load<Sprite>("Sprite/yf");
            name.text = Tool.GetString("音符");
        } else {
            ico.sprite = Resources.Load<Sprite>("Sprite/mo");
            name.text = Tool.GetString("蘑菇");
        }
    }
    public void Buy(){
        TimeTick.instance.PayOrder(p.price, p.id, p.name, PayCallBack);
    }
    private void PayCallBack() {
        GameData.MoneyRefresh();
        ImageShow.instance.Open(0);
    }
}
