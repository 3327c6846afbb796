/*
 * Resolves what happens when the player touches a track object and chooses which road segment to
 * build next. GameItem.hit dispatches on the item's type to effects, counters, sounds and damage.
 * It returns -1 for an item already moving toward the player, 1 for score notes and 0 otherwise.
 * GameItemRule is static: init must run before Get, because it fills hardMaps and LastLeght.
 * Setting Isbegain to true resets the per-run state. Each Get call then picks a road id, fills the
 * obstacle and floor lists and returns the road length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TableExtend;
using AceProject;

public class GameItem : MonoBehaviour {
	/// <summary>
	/// Set by Block and Roll to the item whose hit drops Blood to zero and ends the run.
	/// </summary>
	public static GameItem DeadItem;
	public int id;
	public GameItemType type;
	[HideInInspector]
	public bool
		IsMove;
	[SerializeField]
	AnimationCurve
		verticalAC;
	[SerializeField]
	Animator
		at;
	[SerializeField]
	GameObject
		child1;
	[SerializeField]
	GameObject
		child2;

	[HideInInspector]
	public ItemBeHit
		itemhit;
	[SerializeField]
	public GameItem
		parentItem;//父道具
	[HideInInspector]
	public int effctnum = 1;
	[SerializeField]
	bool WudiFly = true;
	void Start()
	{
		if (at == null)
		{
			at = GetComponentInChildren<Animator>();
		}
		// A self-reference would make hit call itself without end, so it is cleared.
		if (parentItem != null && parentItem == this)
		{
			parentItem = null;
		}
        if (GameData.obstacleMap.ContainsKey(id))
        {
            effctnum = GameData.obstacleMap[id].number;
        }
	}
	/// <summary>
	/// Prepares the item for reuse by removing the magnet-movement and ItemBeHit components.
	/// FlyNote hides child1 again. GuindFly moves the scene's flyeff to this item's z and shows it.
	/// </summary>
	public void reset()
	{
		IsMove = false;
		var moveToPlayer = GetComponent<ItemMoveToPlayer>();
		if (moveToPlayer != null)
		{
			Destroy(moveToPlayer);
		}
		if (itemhit)
		{
			Destroy(itemhit);
			itemhit = null;
		}
	
		switch (type)
	        {
		        case GameItemType.FlyNote:
			        if(child1)
			        {
				        child1.SetActive(false);
			        }
			        break;
		        case GameItemType.GuindFly:
			        FightScene.instance.flyeff.transform.position = new Vector3(0,0,transform.position.z);
			        FightScene.instance.flyeff.gameObject.SetActive(true);
			        break;
		}
	}
	/// <summary>
	/// 刷新时关闭
	/// </summary>
	public  virtual void StartCheck()
	{
		
		gameObject.SetActive(false);
	}
	public int hit(PlayerController_Fight player)
	{
		// Forwarding happens before the IsMove check, so a child's own state never affects the
		// result.
		if (parentItem)
		{
			return parentItem.hit(player);
		}
		int code = 0;
		if (IsMove)//如果道具的在追着玩家移动，则不触发碰撞
		{
			return -1;
		}
		switch (type)
		{
			case GameItemType.Block:
				// A block that already carries ItemBeHit has been dealt with, so a second contact
				// returns 0 without sound or damage.
				if (itemhit != null)
				{
					return code;
				}
				Fight_SoundManger.instance.SubFx("70007");
				Block(player);
				break;
			case GameItemType.Candy:
				Fight_SoundManger.instance.SubFx("suipian_1");
				if (Fight_GetItem.instance != null)
					Fight_GetItem.instance.Open(30008, 1);
				FightState.instance.AddCandy(effctnum);
					gameObject.SetActive(false);
				break;
			case GameItemType.Magnet:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.Magnet,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			case GameItemType.ToBig:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.ToBig,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			// A note awards effctnum points, starts a fly-to-UI effect and returns 1. FlyNote does
			// the same but stays active.
			case GameItemType.Note://音符
				Fight_SoundManger.instance.SubFx("70006");
				ItemFlyManager.instance.Opne(transform, id);
				FightState.instance.UpdateGamePoint(effctnum,true);

				code = 1;
				gameObject.SetActive(false);
				Fight_UI.instance.ItemGet(effctnum, 0);
				break;
			case GameItemType.Tavern:
				if (Fight_GetItem.instance != null)
					Fight_GetItem.instance.Open(31015, 1);
				Fight_SoundManger.instance.SubFx("70005");
				FightState.instance.AddTavern(1);
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			case GameItemType.Roll:
				Roll(player);
				break;
			case GameItemType.SuperShoe:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.SuperShoe,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			case GameItemType.Shield:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.Shield,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			case GameItemType.Wudi:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.Wudi,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			// Jump pads and speed pads stay active after use. S_Jump hands verticalAC to the
			// player to shape the jump.
			case GameItemType.S_Jump:
				if(at)
					at.SetTrigger("start");
					player.VerticalAC(verticalAC);
				break;
			case GameItemType.S_Speed:
					player.itemeffect.OpenNoGrid(GameItemType.S_Speed,effctnum) ;
				break;
			case GameItemType.DownBlock:
				DownBlock(player);
				break;
			case GameItemType.Fly:
				PlayerController_Fight.instance.Fly();
				gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
			case GameItemType.shadow:
				break;
			case GameItemType.Music:
				Fight_SoundManger.instance.SubFx("suipian_1");
                if (Fight_GetItem.instance != null)
                    Fight_GetItem.instance.Open(30010, 1);
                FightState.instance.AddMusicChip(effctnum);
                gameObject.SetActive(false);
				break;
			case GameItemType.FlyNote:
				// FlyNote stays visible and shows child1; reset hides child1 again.
				at.SetTrigger("start");
					if(child1)
						child1.SetActive(true);
				Fight_SoundManger.instance.SubFx("70006");
				FightState.instance.UpdateGamePoint(effctnum,true);
				code = 1;
				Fight_UI.instance.ItemGet(effctnum, 0);
				break;
			// GuindOver and GuindFly drive the guided sequence through TimeTick, FightScene and
			// Fight_Guind rather than the player's effects.
			case GameItemType.GuindOver:
				TimeTick.instance.GuindOver();
				NoteGet.instance.gameObject.SetActive(false);
				break;
			case GameItemType.GuindFly:
				FightScene.instance.guindFly();
				Fight_Guind.instance.cancontrol() ;
				gameObject.SetActive(false);
				break;
			case GameItemType.Baxiang:
				Fight_SoundManger.instance.SubFx("suipian_1");
				FightState.instance.rewardIndex++;
				gameObject.SetActive(false);
				break;
			case GameItemType.Lianji:
				GameRecord.instance.GetItem(id);
				Fight_SoundManger.instance.SubFx("70005");
					player.itemeffect.Open(GameItemType.Lianji,effctnum) ;
					gameObject.SetActive(false);
				Fight_Tip.instance.OpenItem(id);
				break;
		}
		return code;
	}
	/// <summary>
	/// Only Note items respond to a magnet. Points are awarded here and IsMove is set, so when the
	/// note reaches the player, hit returns -1 and does not award them a second time.
	/// </summary>
	public void HitByMagnet(Transform player)
	{
		if (IsMove)
		{
			return;
		}
		if (parentItem != null)
		{
			return;
		}
		switch (type)
		{
			case GameItemType.Note:
				FightState.instance.UpdateGamePoint(effctnum, true);
				gameObject.AddComponent<ItemMoveToPlayer>().Open(player, this);
				IsMove = true;
				break;
		}
		
	}

	/// <summary>
	/// Damage is resolved in a fixed priority: flying, invincible, shield, then blood. Example:
	/// Shield 1 drops to 0 and closes the shield effect; with no shield, Blood 1 drops to 0 and the
	/// run ends.
	/// </summary>
	void Block(PlayerController_Fight player)
	{
		if (FightState.instance.state_ver == PlayerState.Fly)
		{
			// While the player flies, the block is simply moved to GameSetting.PresetPosition and
			// does no damage.
			transform.position = GameSetting.PresetPosition;
		}
		else if (FightState.instance.Invincible)
		{
			if (WudiFly)
			{
				itemhit = gameObject.AddComponent<ItemBeHit>();
				itemhit.item = this;
			}
			return;
		}
		else if (FightState.instance.Shield > 0)
		{
			FightState.instance.Shield--;
			if (WudiFly)
			{
				itemhit = gameObject.AddComponent<ItemBeHit>();
				itemhit.item = this;
			}
			if (FightState.instance.Shield == 0)
			{
				player.itemeffect.Close(GameItemType.Shield);
			}
		}
		else
		{
			 
			FightState.instance.Blood--;

			if (FightState.instance.Blood <= 0)
			{
				player.animator.Dead(1f);

				DeadItem = this;
				FightScene.instance.GameOver();
				// Stops the coroutines of ItemMove on the "move" child so the obstacle freezes
				// where the run ended.
				Transform moveChild = transform.FindChild("move");
				if(moveChild)
				{
					moveChild.GetComponent<ItemMove>().StopAllCoroutines();
				}
			}
		}
	}

	/// <summary>
	/// Like Block, except that a rolling player passes through untouched. A flying player always
	/// attaches ItemBeHit, whatever WudiFly is set to. A shield moves the obstacle to
	/// PresetPosition instead of attaching ItemBeHit.
	/// </summary>
	void Roll(PlayerController_Fight player)
	{
		
		if (FightState.instance.state_ver == PlayerState.Fly)
		{
			
			itemhit = gameObject.AddComponent<ItemBeHit>();
			itemhit.item = this;
			return;
		}
		else if (FightState.instance.state_ver == PlayerState.Roll)
		{
			return;
		}
		Fight_SoundManger.instance.SubFx("70007");
		if (FightState.instance.Invincible)
		{
			if (WudiFly)
			{
				itemhit = gameObject.AddComponent<ItemBeHit>();
				itemhit.item = this;
			}
			return;
		}
		else if (FightState.instance.Shield > 0)
		{
			FightState.instance.Shield--;
			transform.position = GameSetting.PresetPosition;
			if (FightState.instance.Shield == 0)
			{
				player.itemeffect.Close(GameItemType.Shield);
			}
		}
		else
		{
			FightState.instance.Blood--;
			if (FightState.instance.Blood <= 0)
			{
				player.animator.Dead(1f);

				if (at != null)
				{
					at.SetTrigger("dead");
				}
				DeadItem = this;
				FightScene.instance.GameOver();
			}
		}
	}
	/// <summary>
	/// Ends the run at once; shield, invincibility and blood are not checked.
	/// </summary>
	void DownBlock(PlayerController_Fight player)
	{
		player.animator.Dead(1f);

		FightScene.instance.GameOver();
	}
}
public class GameItemRule
{
	private static int test = -1;
	static System.Random random = new System.Random();
	static int ri;
	//单轨存储
	static Dictionary<int, Dictionary<int, int[]>> hardMaps;//难度-场景-所有此场景的单轨道
	public static string musicName = "music1";
	static Dictionary<int, int> spRoadId;//特殊道路ID
	static int newguindId = 1;//新手引导道路id
	/// <summary>
	/// Index into GameData.roadLevels for the current level.
	/// </summary>
	public static int RewardRoadIndex = 0;//返回长度所属道路组
	/// <summary>
	/// Scene ids not yet visited in the current cycle.
	/// </summary>
	static List<int> sids = new List<int>();
	/// <summary>
	/// Total length of non-fly roads built in the current level; it is compared with that level's
	/// createCount.
	/// </summary>
	static int createleght = 0;

	public static int hard = 1;
	public static int senceid = 1;
	/// <summary>
	/// Only a true value does anything: it restarts the level counters and picks a random scene
	/// from 1 to 4. It removes that scene from sids; for example, picking 3 leaves {1,2,4}. Fight
	/// type 5 then forces scene 4.
	/// </summary>
	public static bool Isbegain
	{
		set
		{
			if (value)
			{
				createleght = 0;
				RewardRoadIndex = 0;
				ri = 1;
				senceid = random.Next(1, 5);
				lastId = -1;
				sids.Clear();
				sids.Add(1);
				sids.Add(2);
				sids.Add(3);
				sids.Add(4);
				sids.Remove(senceid);
				CreatFly = true;
				hard = 1;
                if (GameCache.FightType == 5)
                {
                    senceid = 4;
                }
            }
		}
	}
	static int lastId= -1;
	/// <summary>
	/// Toggles so that one fly road is inserted before the level advances.
	/// </summary>
	static bool CreatFly = true;
	/// <summary>
	/// Type 6 rules are not grouped; their id becomes newguindId, and the last one found wins. Type
	/// 7 rules are skipped. LastLeght is the createCount gap between the last two levels, for
	/// example 5000 − 3000 = 2000. This needs at least two levels.
	/// </summary>
	public static void init()
	{
		//常规轨迹存储 难度-场景
		Dictionary<int, Dictionary<int, List<int>>> hardMap = new Dictionary<int, Dictionary<int, List<int>>>();
		foreach (CreateRule c in GameData.createRuleMap.Values)
		{
			if (c.type == 6)
			{
				newguindId = c.id;
				continue;
			}
			if (c.type == 7)
			{
				continue;
			}
			if (!hardMap.ContainsKey(c.hard))
			{
				hardMap.Add(c.hard,new Dictionary<int, List<int>>());
			}
			if (!hardMap[c.hard].ContainsKey(c.sence))
			{
				hardMap[c.hard].Add(c.sence,new List<int>());
			}
			hardMap[c.hard][c.sence].Add(c.id);
		}
		hardMaps=new Dictionary<int, Dictionary<int, int[]>>();
		foreach (KeyValuePair<int,Dictionary<int,List<int>>> keyv in hardMap)
		{
			hardMaps.Add(keyv.Key,new Dictionary<int, int[]>());
			foreach (KeyValuePair<int,List<int>> keyv2 in keyv.Value)
			{
				hardMaps[keyv.Key].Add(keyv2.Key,keyv2.Value.ToArray());
			}
		}
        LastLeght = GameData.roadLevels[GameData.roadLevels.Count - 1].createCount - GameData.roadLevels[GameData.roadLevels.Count - 2].createCount;
	}
    static int LastLeght = 0;
	/// <summary>
	/// Fly is read as well as written, so a caller passing true gets a fly road. After createleght
	/// reaches the level's createCount, the next call produces a fly road. The call after that
	/// advances the level and switches scene.
	/// </summary>
	public static int Get(ref List<RuleObject> list, ref List<RuleObject> floorList, ref bool Fly)
	{
		int leght = 0;
		int roadid = 1;
		try
		{
			if (createleght >= GameData.roadLevels[RewardRoadIndex].createCount)
			{
				if (CreatFly)
				{
					CreatFly = false;
					Fly = true;
				}
				else
				{
					CreatFly = true;
					createleght = 0;
					RewardRoadIndex++;
                    // Past the last level, a copy of it is appended with createCount raised by
                    // LastLeght; for example 5000 + 2000 gives 7000.
                    if (RewardRoadIndex == GameData.roadLevels.Count)
                    {
                        Level lastLevel = GameData.roadLevels[GameData.roadLevels.Count - 1];
                        GameData.roadLevels.Add(new Level() { id = lastLevel.id, speed = lastLevel.speed, rewardCont = lastLevel.rewardCont, rewardId = lastLevel.rewardId, hard = lastLevel.hard, createCount = lastLevel.createCount + LastLeght});
                    }

                    // When every scene has been used, the list is refilled without the current
                    // scene, an index is drawn, and the current scene is appended at the end. For
                    // example, with current scene 2: {1,3,4} plus an index from 0 to 2 picks 1, 3
                    // or 4, and 2 stays available for the new cycle.
                    if (sids.Count == 0)
					{
						sids.Add(1);
						sids.Add(2);
						sids.Add(3);
						sids.Add(4);
						sids.Remove(senceid);
						int newindex = random.Next(0, sids.Count);
						sids.Add(senceid);
						senceid = sids[newindex];
						sids.Remove(senceid);
					}
					else
					{
						int newindex = random.Next(0, sids.Count);
						senceid = sids[newindex];
						sids.Remove(senceid);

					}
				}
			}

			if (!Fly)
			{
				int[] hards = GameData.roadLevels[RewardRoadIndex].Hards;
				int newindex = random.Next(0, hards.Length);
				int newhard;
				// A hardness missing from hardMaps falls back to 1.
				if (!hardMaps.ContainsKey(hards[newindex]))
				{
					newhard = 1;
				}
				else
				{
					newhard = hards[newindex];
				}
				hard = newhard;
				
				// If that hardness has no roads for the scene, the error is logged and scene 1's
				// roads are used.
				if (!hardMaps[newhard].ContainsKey(senceid))
				{
					TimeTick.instance.DEBUG(string.Format("该难度没有对应场景！！！难度：{0} 场景id：{1}",newhard,senceid), true);
					int ndex = random.Next(0, hardMaps[newhard][1].Length);
					roadid = hardMaps[newhard][1][ndex];
				}
				else
				{
					// Redraws until the road differs from the previous one, unless the scene has
					// only one road.
					while (true)
					{
						int ndex = random.Next(0, hardMaps[newhard][senceid].Length);
						roadid = hardMaps[newhard][senceid][ndex];
						if (roadid != lastId || hardMaps[newhard][senceid].Length <= 1)break;
					}
				}
			}
			else
			{
                // Fly roads come from the list for the user's wing; an id missing from
                // createRuleMap falls back to road 1.
                int ndex = random.Next(0, GameData.WingRoadMap[GameCache.user.wing].Count);
                roadid = GameData.WingRoadMap[GameCache.user.wing][ndex].roadid;

                if (!GameData.createRuleMap.ContainsKey(roadid))
                {
                    TimeTick.instance.DEBUG("没有这条路ID"+roadid, true);
                    roadid = 1;
                }
            }
			if (GameCache.FightType == 5)
			{
				roadid = newguindId;
			}
            lastId = roadid;
            TimeTick.instance.DEBUG("创建道路ID:"+roadid, false);

			CreateRule rule = GameData.createRuleMap[roadid];
			musicName=rule.music;
			// Each floor counts 600 units, so four floors give 2400. Fly roads don't add to
			// createleght, so they never advance the level.
			leght = GameData.createRuleMap[roadid].FloorIds.Length*600;
			if (!Fly)
			{
				createleght += leght;
			}

			// Obstacle ids unknown to obstacleMap are skipped, and the loop stops when positions
			// run out.
			for (int i = 0; i < rule.ObstacleIds.Length; i++)
			{


				if (!GameData.obstacleMap.ContainsKey(rule.ObstacleIds[i]))
				{
					continue;
				}
				if (rule.ObstaclePositions.Length <= i)
				{
					break;
				}
				list.Add(new RuleObject(rule.ObstacleIds[i], rule.ObstaclePositions[i]));
			}
			for (int i = 0; i < rule.FloorIds.Length; i++)
			{
				floorList.Add(new RuleObject(rule.FloorIds[i], rule.FloorPositions[i]));
			}
		}
		catch (Exception e)
		{
			TimeTick.instance.DEBUG(e.Message, false);
		}

		return leght;
	}

	/// <summary>
	/// Always builds rule 200 as a fly road and leaves the level, scene and length counters
	/// untouched.
	/// </summary>
	public static int GetFly(ref List<RuleObject> list, ref List<RuleObject> floorList, ref bool Fly)
	{
		Fly = true;
		int leght;
		CreateRule rule = GameData.createRuleMap[200];
		musicName=rule.music;
		leght = rule.FloorIds.Length*600;

		for (int i = 0; i < rule.ObstacleIds.Length; i++)
		{


			if (!GameData.obstacleMap.ContainsKey(rule.ObstacleIds[i]))
			{
				continue;
			}
			if (rule.ObstaclePositions.Length <= i)
			{
				break;
			}
			list.Add(new RuleObject(rule.ObstacleIds[i], rule.ObstaclePositions[i]));
		}
		for (int i = 0; i < rule.FloorIds.Length; i++)
		{
			floorList.Add(new RuleObject(rule.FloorIds[i], rule.FloorPositions[i]));
		}
		return leght;
	}
}
