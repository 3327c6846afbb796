/*
 * Shows a first-payment screen. The reward button appears once any payment exists and firstReward
 * is still 0. RewardClick grants two items once, sets firstReward to 1 and saves the user. Closing
 * after that calls MainScene.First.
 */
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;


public class FirstPayPanel : UIChild {
	[SerializeField]
	private GameObject payBtn;
	[SerializeField]
	private GameObject rewardBtn;
	[SerializeField]
	public override void Open()
	{
		gameObject.SetActive(true);
		SetIndex();
		// Any payCount above 0 makes the reward claimable.
		if (GameCache.user.payCount > 0 && GameCache.user.firstReward == 0) 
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
		// 去充值
		UIRoot.Instance.Open((int)UIType.PAY,1);
		CloseClick ();
	}
	public void RewardClick(){
		// firstReward is set before saving, which prevents a second grant.
		if (GameCache.user.firstReward == 0) {
			ImageShow.instance.Open(3);
			RewardDTO s = new RewardDTO ();
			s.code = 30007;
			s.count = 10000;
			GameCache.AddItem (s);
			RewardDTO s2 = new RewardDTO ();
			s2.code = 30010;
			s2.count = 28;
			GameCache.AddItem (s2);
			GameCache.user.firstReward = 1;
			GameData.MoneyRefresh ();
			LocalServer.Instance.SetModel ("User", GameCache.user);
			GameCache.CheckGet (s, "首冲");
			GameCache.CheckGet (s2, "首冲");
		}
	}
	public void RewardBack(ResultDTO<RewardDTO> data)
	{
	}
	public void CloseClick()
	{
		if (GameCache.user.firstReward == 1)
			MainScene.Instance.First ();
		UIRoot.Instance.Close(Code);
	}
}// END CLASS
