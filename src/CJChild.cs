/*
 * Runs the lottery screen: a single draw spins only the middle column, a nine draw spins all
 * three, and each column is a CJCol. Every spinning column's id is kept in runCol, and CJCol calls
 * ColStop when it lands. The one, nine and close buttons stay disabled until the last running
 * column has stopped. The user model is saved right after paying, before the spin ends. The draw
 * result is pushed into each column with DataSet right after Run, so the column can leave its long
 * run once the result is in.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using System.Collections.Generic;
using UnityEngine.UI;

public class CJChild : UIChild
{
	[SerializeField]
	private Button one;
	[SerializeField]
	private Button nine;
	[SerializeField]
	private Button close;
	[SerializeField]
	private Text freeCount;
	[SerializeField]
	private CJCol[] cols;
	[SerializeField]
	private GameObject nineEff;
	[SerializeField]
	private GameObject oneEff;
	private AudioSource aud;
	/// <summary>
	/// Ids of the columns still spinning. It is filled by the click handlers and emptied by
	/// ColStop; while it is non-empty, BGClick may skip the spin.
	/// </summary>
	private List<int> runCol = new List<int>();
	void Start()
	{
		// Adds an AudioSource only when none exists, so the stop sound always has a source.
		if (!GetComponent<AudioSource>()) {
			gameObject.AddComponent<AudioSource>();
		}
		aud = GetComponent<AudioSource>();
		aud.loop = false;
		aud.volume = 0.5f;
		aud.clip=ABLoader.LoadFx(this,"turnstop");

		nineEff.SetActive(false);
		oneEff.SetActive(false);
	}
	/// <summary>
	/// 首次开
	/// </summary>
	private void OnceShow()
	{
	}

	/// <summary>
	/// Passed to every column as its tick callback, so many calls can arrive close together. A tick
	/// that arrives while the clip is playing restarts it only after half the clip has played. For
	/// example, with a 0.4 s clip, a tick at 0.3 s (ratio 0.75) restarts it, while a tick at 0.1 s
	/// (0.25) is dropped.
	/// </summary>
	private void play()
	{
		if (aud.isPlaying)
		{
			if (aud.time/aud.clip.length > 0.5f)
				aud.Stop();
			else
				return;
		}
		// Starts 0.1 s into the clip instead of at its very start.
		aud.time = 0.1f;
		aud.Play();
	}
	public override void Open()
	{
		runCol.Clear();
		gameObject.SetActive(true);
		freeCount.text = GameCache.user.LotteryCount.ToString();
		SetIndex();
	}

	public override void Open (object data)
	{
		
	}
	public void BGClick()
	{
		// Only acts while columns are running. It then calls quickStop on every column, including
		// ones that were never started in a single draw.
		if(runCol.Count>0){
			for(int c=0;c<cols.Length;c++){
				cols[c].quickStop();
			}
		}
	}
	public void oneClick(int index)
	{
		// The draw is refused only when the user has neither a free draw nor a candy.
		if (GameCache.user.Candy < 1 && GameCache.user.LotteryCount < 1)
		{
			ImageShow.instance.Open(9);
			return;
		}
		nineEff.SetActive(false);
		oneEff.SetActive(false);
		// Start delay 0 and stop height 0: the one reward lands at y 0 on the middle column.
		cols[1].Run(0,0,ColStop,play);
		runCol.Add(1);
		one.interactable=false;
		nine.interactable=false;
		close.interactable=false;
		// Free draws are spent before candy.
		if (GameCache.user.LotteryCount > 0)
		{
			GameCache.user.LotteryCount--;
			freeCount.text = GameCache.user.LotteryCount.ToString();
		}
		else
		{
			GameCache.user.UseCandy(1);
			SDKUnityCore.DP_UseCurrency("CJ", "蘑菇", 1);
		}
		// The result is set after Run, and column 1 gets no stop delay.
		cols[1].DataSet(Tool.choujiang(1));
		LocalServer.Instance.SetModel("User", GameCache.user);

	}
	public void ClickNine()
	{
		if (GameCache.user.Candy < 8)
		{
			ImageShow.instance.Open(9);
			return;
		}
		nineEff.SetActive(false);
		oneEff.SetActive(false);

		one.interactable=false;
		nine.interactable=false;
		close.interactable=false;
		// The columns start 0.5 s apart, and their rewards land at y -90.
		cols[0].Run(0,-90,ColStop,play);
		runCol.Add(0);
		cols[1].Run(0.5f,-90,ColStop,play);
		runCol.Add(1);
		cols[2].Run(1f,-90,ColStop,play);
		runCol.Add(2);
		GameCache.user.UseCandy(8);
		SDKUnityCore.DP_UseCurrency("CJ", "蘑菇", 8);
		// Each column gets its own three-reward draw. Stop delays of 0, 1 and 2 seconds make the
		// columns settle left to right.
		cols[0].DataSet(Tool.choujiang(3));
		cols[1].DataSet(Tool.choujiang(3),1);
		cols[2].DataSet(Tool.choujiang(3),2);
		LocalServer.Instance.SetModel("User", GameCache.user);
	}
	public void BackClick()
	{
		UIRoot.Instance.Close(this.Code);
		nineEff.SetActive(false);
		oneEff.SetActive(false);
	}
	private void error(string s)
	{
		TipMessage.Instance.SyncWarrning(s);
	}
	/// <summary>
	/// Callback from CJCol with that column's id. Removing an id that is not in the list does
	/// nothing.
	/// </summary>
	private void ColStop(int col)
	{
		runCol.Remove(col);
		if(runCol.Count<=0){

			one.interactable=true;
			nine.interactable=true;
			close.interactable=true;

			OnceShow();
			// Picks the single or nine effect from the length of Tool.nowData.
			if (Tool.nowData.Length == 1) {
				oneEff.SetActive (true);
				GameData.MoneyRefresh ();
			} else{
				nineEff.SetActive (true);
				GameData.MoneyRefresh ();
			}
			freeCount.text = GameCache.user.LotteryCount.ToString();
			aud.PlayOneShot(ABLoader.LoadFx(this,"win"));
		}
	}
}
