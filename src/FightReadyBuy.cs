/*
 * One shop row on the pre-fight screen. FightReadyChild creates the row and calls set, which loads
 * the Shop entry and shows its price in the form that matches its type. Buy then charges gold or
 * candy directly, or starts a real-money order. After payment, the parent screen reopens so its
 * list is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightReadyBuy : MonoBehaviour {
	[SerializeField]
	private Image ico;
	[SerializeField]
	private Text nameTxt;
	[SerializeField]
	private Text des;
	[SerializeField]
	private Text count;
	[SerializeField]
	private Text price;
	[SerializeField]
	private Image priceIco;
	private int id;
	private Shop shop;
	private int Flagbit;
	[SerializeField]
	private Button  nomalBuy;
	[SerializeField]
	private Button MoneyBuy;
	[SerializeField]
	private Text  MoneyPrice;
	/// <summary>
	/// 父类
	/// </summary>
	private FightReadyChild child;
	public void set (int id, FightReadyChild child) {
		this.child = child;
		// GameData.shop, GameData.item and GameCache.items are looked up with the indexer, so the
		// shop id and its objId must exist there. The owned count is the exception, since it is
		// only read after ContainsKey.
		Shop shop=GameData.shop [id];
		this.shop = shop;
		ico.sprite=ABLoader.LoadSprite (this, spriteType.Item, shop.objId.ToString ());
		if (GameCache.items.ContainsKey (shop.objId)) {
			count.text=Tool.GetString ("已拥有:{0}",GameCache.items[shop.objId].Count);
		} else {
			count.text=string.Empty;
		}
		nameTxt.text=Tool.GetString (GameData.item[shop.objId].name);
		des.text=Tool.GetString (GameData.item [shop.objId].description);
		//价格和价格的显示方式：gold||RMB||mogu
		switch (shop.type) {
		case 1:
			nomalBuy.gameObject.SetActive(true);
			MoneyBuy.gameObject.SetActive(false);
			priceIco.gameObject.SetActive(true);
			priceIco.sprite = ABLoader.LoadSprite(this,spriteType.Item,"jinbi");
			price.text=(shop.price).ToString();
			break;
		case 2:
			nomalBuy.gameObject.SetActive(false);
			MoneyBuy.gameObject.SetActive(true);
			MoneyPrice.text=Tool.GetString("{0}元",shop.price);
			break;
		case 3:
			nomalBuy.gameObject.SetActive(true);
			MoneyBuy.gameObject.SetActive(false);
			priceIco.gameObject.SetActive(true);
			priceIco.sprite = ABLoader.LoadSprite(this,spriteType.Item,"mogu1");
			price.text=(shop.price).ToString();
			break;
		default:
			break;
		}
		this.id = id;
	}
	public void Buy(){		
		// Gold and candy prices are paid here; a real-money price (type 2) places an order that
		// TimeTick.PayOver credits once it is paid.
		if (shop.type == 1||shop.type==3) {
			// Type 1 is checked against Note and paid in Note. Type 3 is checked against and paid
			// in Candy.
			if (shop.type == 1) {
				//金币不够
				if (GameCache.user.Note < shop.price) {
					ImageShow.instance.Open(1);
					return;
				}
			} else {
				if (GameCache.user.Candy < shop.price) {
					ImageShow.instance.Open(9);
					return;
				}
			}
			if (shop.type == 1) {
				GameCache.user.UseNote(shop.price);
				ImageShow.instance.Open(0);
			} else {
				GameCache.user.UseCandy(shop.price);
				ImageShow.instance.Open(0);
			}
			// Each purchase adds exactly one of the item.
			GameCache.AddItem(new RewardDTO(){code=shop.objId,count=1});

			GameData.MoneyRefresh ();
			Umeng.GA.Buy (GameData.item [shop.objId].name, 1, GameData.item [shop.objId].price);
			count.text=Tool.GetString ("已拥有：{0}",GameCache.items [shop.objId].Count);
			// The user model is saved after the local balances and items change.
			LocalServer.Instance.SetModel ("User", GameCache.user);
			SDKUnityCore.DP_BuyCurrency (shop.type == 1 ? "金币" : "蘑菇",1,shop.name,shop.price);
		} else if (shop.type == 2) {
			TimeTick.instance.PayOrder(shop.price, shop.id, shop.name, PayCallBacks);
		}
	}

	/// <summary>
	/// Reopening the parent rebuilds the item list and the bonus texts after an order has been
	/// paid.
	/// </summary>
	private void PayCallBacks()
	{
		ImageShow.instance.Open(0);
		child.Open();
		GameData.MoneyRefresh();
	}
}
