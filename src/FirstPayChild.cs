/*
 * Runs a gift screen. The gift becomes claimable once payCount reaches 38, and claiming it grants
 * it locally and sets giftGet to 1. Closing the screen after the gift is claimed calls
 * MainScene.Second.
 */
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;

public class FirstPayChild : UIChild 
{
	[SerializeField]
	private GameObject payBtn;
	[SerializeField]
	private GameObject rewardBtn;
	[SerializeField]
	private Transform model;

	public override void Open()
	{
		// The model is created only on the first open, and later opens reuse the existing child.
		if(model.childCount==0){
			GameObject g=GameObject.Instantiate(ABLoader.LoadModel(this,"act_102_12001"));
			g.transform.parent=model;
			g.transform.localPosition=Vector3.zero;
			g.transform.localRotation=Quaternion.identity;
			g.transform.localScale=Vector3.one;
		}
		gameObject.SetActive(true);
		SetIndex();
		// Swaps to the reward button only when payCount is at least 38 and the gift is unclaimed.
		// Nothing in Open swaps the buttons back.
		if (GameCache.user.payCount >= 38 && GameCache.user.giftGet == 0) 
		{
			payBtn.SetActive(false);
			rewardBtn.SetActive(true);

		}
	}
	public override void Open(object data)
	{
	}
	public void PayClick()
	{
		UIRoot.Instance.Open((int)UIType.PAY,1);
		CloseClick ();
	}
	public void RewardClick(){
		// giftGet guards against granting twice, and it is set to 1 before the user model is
		// saved.
		if (GameCache.user.giftGet == 0) {
			ImageShow.instance.Open(3);
			RewardDTO s = new RewardDTO ();
			s.code = 30008;
			s.count = 88;
			GameCache.AddItem (s);
			RewardDTO s2 = new RewardDTO ();
			s2.code = 30010;
			s2.count = 56;
			GameCache.AddItem (s2);
			GameCache.AddItem (new RewardDTO(){code=11005,count=1});
			GameCache.user.giftGet = 1;
			GameData.MoneyRefresh ();
			LocalServer.Instance.SetModel ("User", GameCache.user);
			GameCache.CheckGet (s, "礼包");
			GameCache.CheckGet (s2, "礼包");
		}
	}
	/// <summary>
	/// Applies a server result by state code: 0 grants candy, items and a suit locally, -2 marks
	/// the gift as claimed, and -3 brings back the pay button.
	/// </summary>
	public void RewardBack(ResultDTO<RewardDTO> data)
	{
		switch (data.state) {
		case 0:
			//领取成功
			//刷新用户信息，刷新水晶能量
			ImageShow.instance.Open(3);
			GameCache.user.Candy+=88;
			GameCache.items[30010].Count+=56;
			Role role = new Role ();
			role.suit = 11005;
			GameCache.roles .Add(role.suit,role);
			GameCache.user.giftGet = 1;
			GameData.MoneyRefresh();
			break;
		case -1:
			//玩家不存在
			break;
		case -2:
			//已领取奖励
			GameCache.user.giftGet = 1;
			break;
		case -3:
			//未充值过
			payBtn.SetActive(true);
			rewardBtn.SetActive(false);
			break;
		default:
			break;
		}
	}
	public void CloseClick()
	{
		// MainScene.Second is called only once the gift has been claimed.
		if (GameCache.user.giftGet == 1)
			MainScene.Instance.Second ();
		UIRoot.Instance.Close(Code);
	}
}// END CLASS
