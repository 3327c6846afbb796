/*
 * Animates one reel column with a speed state machine run in FixedUpdate. Run arms the column and
 * starts it after a delay through Invoke. The column speeds up to its top speed and keeps spinning
 * until DataSet delivers the rewards. It then slows to its minimum speed, and after the stop delay
 * it writes the rewards onto icons as they wrap to the top. The first such icon is the one that
 * must land on stopY. When that icon passes stopY, the whole column snaps back onto it, and the
 * owner's ColStop callback receives colId. quickStop skips any remaining waiting, slowing and stop
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;


public class CJCol : MonoBehaviour {
	[SerializeField]
	private List<CJGrid> icos;
	private float stopY;
	private CJGrid stopGrid;
	private float speed;
	private bool dataIn;
	/// <summary>
	/// Speed is added per fixed step. Acceleration multiplies it by 1.03, so going from 2 to 50
	/// takes about 109 steps. Slowing multiplies it by 0.98, so going from 50 back to 2 takes about
	/// 160 steps.
	/// </summary>
	private int state; //0:stop //1,acc //2,long run //3,dec //4,short run
	/// <summary>
	/// Seconds, counted down by fixedDeltaTime in state 4. Rewards are not written onto icons until
	/// it reaches 0.
	/// </summary>
	private float stopDelay;
	private ColStop stopBack;
	[SerializeField]
	private int colId;
	private CallBack playSound;
	private bool quick;
	/// <summary>
	/// Rewards queued by DataSet, consumed from the front as icons wrap to the top.
	/// </summary>
	private List<RewardDTO> datas=new List<RewardDTO>();
	private const float minSpeed = 2f;
	private const float maxSpeed = 50f;
	// Use this for initialization
	void Start () {
		for(int i=0;i<icos.Count;i++){
			Lottery lottery= GameData.lotteryYF[Random.Range(0,GameData.lotteryYF.Count)];
			icos[i].set(lottery.itemId,lottery.count);
		}
	}
	
	void FixedUpdate () {
		if(state==0||state==5)
			return;
		float time = Time.fixedDeltaTime;
		for(int i=0;i<icos.Count;i++){
			icos[i].transform.localPosition-=Vector3.up*speed;
		}
		switch(state){
			case 1:
			speed*=1.03f;
			if(speed>=maxSpeed){
				speed=maxSpeed;
				state=2;
			}
			break;
			case 2:
			if(dataIn){
				state=3;
			}
			break;
			case 3:
			speed*=0.98f;
			if(speed<=minSpeed){
				speed=minSpeed;
				state=4;
			}
			break;
			case 4:
			// Clamps at 0 so the check below sees an exact 0.
			if(stopDelay>0){
				stopDelay-=time;
				if(stopDelay<=0){
					stopDelay=0;
				}
			}
			if(stopGrid){
				// The snap-back only runs when the icon is strictly below stopY. It shifts every
				// icon up by the overshoot, which keeps the 90-unit spacing while putting the stop
				// icon exactly on stopY.
				if(stopGrid.transform.localPosition.y<=stopY){
					if(stopGrid.transform.localPosition.y<stopY){
						float overshoot=stopY-stopGrid.transform.localPosition.y;
						for(int i=0;i<icos.Count;i++){
							icos[i].transform.localPosition+=Vector3.up*overshoot;
						}
						state=0;
						playSound();
						if(stopBack!=null)
							stopBack(colId);
					}
				}
			}
			break;
		}
		// Any icon below -180 moves to 90 above the current last icon. With that spacing, a queued
		// reward lands at stopY, the next at stopY+90 and the one after at stopY+180.
		while(icos[0].transform.localPosition.y<-180){
			CJGrid first=icos[0];
			icos.RemoveAt(0);
			first.transform.localPosition=new Vector3(first.transform.localPosition.x,icos[icos.Count-1].transform.localPosition.y+90);
			icos.Add(first);
			if(state==4&&stopDelay<=0){
				if(datas.Count>0){
					RewardDTO data=datas[0];
					datas.RemoveAt(0);
					first.set(data.code,data.count);
					// Only the first reward written becomes the stop target.
					if(!stopGrid){
						stopGrid=first;
					}
				}
			}else{
				//防止越界
				Lottery lottery= GameData.lotteryYF[Random.Range(0,GameData.lotteryYF.Count)];
				first.set(lottery.itemId,lottery.count);
			}
			playSound();
		}
	}
	/// <summary>
	/// Clears the state left by a previous spin before scheduling play. DataSet should come after
	/// this call, since Run empties the queue.
	/// </summary>
	public void Run(float delay,float stopy,ColStop colStop,CallBack play)
	{
		datas.Clear ();
		playSound = play;
		dataIn = false;
		speed = minSpeed;
		stopY = stopy;
		stopGrid = null;
		stopBack = colStop;
		quick = false;
		Invoke("play",delay);
	}
	private void play()
	{
		// Quick mode jumps straight to the short run at top speed with no stop delay.
		if (quick) {
			speed=maxSpeed;
			stopDelay=0;
			state=4;			
		} else {
			speed=minSpeed;
			state=1;
		}
		playSound ();
	}
	/// <summary>
	/// Adds the rewards to the queue and sets dataIn, which lets state 2 move on to slowing.
	/// </summary>
	public void DataSet(RewardDTO[] value,float delay = 0)
	{
		datas.AddRange (value);
		dataIn = true;
		stopDelay = delay;
	}
	public void quickStop()
	{
		quick = true;
		// On a stopped column this only sets the flag, and the next Run resets it.
		if (state != 0) {
			// If the delayed start is still pending, the column starts at once in quick mode.
			if(IsInvoking("play")){
				CancelInvoke("play");
				Debug.Log("cancel");
				play();
				return;
			}
			// A column already in state 4 keeps its stop delay, and only its speed is raised.
			if(state!=4){
				stopDelay=0;
				state=4;
			}
			speed=maxSpeed;
		}
	}
}
