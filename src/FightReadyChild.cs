/*
 * Builds the pre-fight screen. Open rebuilds the role model with its wing, writes the bonus texts,
 * and refills the shop list. ItemList draws its rows from a GameObjPool; ClearList returns the
 * rows tracked in list before each refill, so reopening does not stack duplicates. Each row is a
 * FightReadyBuy that gets this screen as its parent, so a paid order can call Open again.
 */
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;
using System.Collections.Generic;

//战前首页UI类
public class FightReadyChild : UIChild
{
	[SerializeField]
	private Text roleName;

	private GameObject roleModel;

	[SerializeField]
	private Transform roleParent;

	[SerializeField]
	private Text[] jiacheng;

	[SerializeField]
	private Transform itemParent;

	[SerializeField]
	private GameObject waiting;

	private GameObjPool pool=new GameObjPool();
	private List<GameObject>list=new List<GameObject>();


	// Use this for initialization
	void Start()
	{
	}
	
	public void Wait(){
		waiting.SetActive (true);
	}

	public void DisWait(){
		waiting.SetActive (false);
	}
	public override void Open()
	{
		gameObject.SetActive(true);
		// Any model from an earlier Open is destroyed first, so only one role model sits under
		// roleParent.
		if (roleModel)
			Destroy(roleModel);
		// The model name is made from the current role id and that role's suit id.
		roleModel = GameObject.Instantiate(ABLoader.LoadModel(this,"act_"+GameCache.user.role+"_"+GameCache.roles[GameCache.user.role].suit));
		roleModel.transform.parent = roleParent;
		roleModel.transform.localPosition=Vector3.zero;
		roleModel.transform.localScale=Vector3.one;
		roleModel.transform.eulerAngles = new Vector3(0,180,0);
		//翅膀
		GameObject wing = GameObject.Instantiate(ABLoader.LoadModel(this,GameCache.user.wing.ToString()));
		// The wing is parented to the model's flyNormal transform, so the model prefab needs a
		// ModelInit component.
		wing.transform.parent = roleModel.GetComponent<ModelInit>().flyNormal;
		wing.transform.localPosition = new Vector3(0.08f,0.78f,-1.47f);
		wing.transform.localScale = Vector3.one * 0.7f;
		wing.transform.localRotation = Quaternion.identity;
		JC ();
		ItemList ();
		SetIndex();
	}

	/// <summary>
	/// Fills the three bonus lines. The score bonus starts with the instruments' bonus and gains
	/// 100 when doubleGold is non-zero. The suit's number divided by 100 and the achievement rate
	/// times 100 are then added. For example, a bonus of 20 with double gold gives 120 before those
	/// two terms. The flight time is the instruments' seconds plus the wing's number.
	/// </summary>
	private void JC ()
	{
		//翅膀的加成
		Clothesandwing wing=GameData.goods[GameCache.user.wing];
		//时装的加成
		Clothesandwing suit= GameData.goods[GameCache.roles[GameCache.user.role].suit];
		float Score = 0;
		float flyTime=0;
		int scoreBonus = 0;
		int flyBonus = 0;
		// Fills scoreBonus with the score bonus and flyBonus with the flight seconds.
		GameCache.RefreshInstrumentsChild(ref scoreBonus, ref flyBonus);
		Score +=  scoreBonus;
		flyTime=flyBonus;
		if (GameCache.user.doubleGold == 0) {
			jiacheng[2].text = Tool.GetString ("无双倍积分");
		} else {
			jiacheng[2].text = Tool.GetString ("永久双倍积分");
			Score += 100;
		}
		jiacheng[0].text=Tool.GetString("总积分加成{0}%",Score + suit.number/100+ MissionManager.instance.GetAchiRate()*100);
		jiacheng[1].text=Tool.GetString("持续飞行{0}秒", flyTime+wing.number);
	}

	public override void Open(object data)
	{
	}
	// 物品列表
	public void ItemList(){
		ClearList ();
		// Three shop entries are filtered by what the user owns. 30003 is hidden once doubleGold
		// is 1, and 30001 once it is in onceBuy. 30002 is shown only after 30001 has been bought
		// and before 30002 itself has been.
		foreach (int key in GameData.shop.Keys) {
			Shop shop = GameData.shop [key];
			if(shop.objId==30003){
				if(GameCache.user.doubleGold==1){
					continue;
				}
			}else if(shop.objId==30001){
				if(GameCache.onceBuy.Contains(30001))
					continue;
			}else if(shop.objId==30002){
				if(!GameCache.onceBuy.Contains(30001)||GameCache.onceBuy.Contains(30002))
					continue;
			}
			// The prefab is loaded from Resources on each pass of the loop.
			GameObject item = pool.Create (Resources.Load ("UIPrefab/FightReadyBuy") as GameObject);
			item.transform.SetParent(itemParent);
			item.transform.localScale=Vector3.one;
			item.transform.localPosition=Vector3.zero;
			item.GetComponent <FightReadyBuy>().set(key,this);
			list.Add(item);
		}
	}
	private void ClearList(){
		//倒序移除
		for(int i=list.Count-1;i>=0;i--){
			pool.Destory(list[i]);
		}
		list.Clear ();}
	public void BackClick()
	{
		UIRoot.Instance.Close(Code);
	}
	public void EnterFight()
	{
		GameData.scencId = 1;
		Application.LoadLevel("run");
		GameCache.FightType = 1;
	}
}// END CLASS
