/*
 * Shows the world ranking. Opening the screen clears the old rows and hands the rank request to
 * TimeTick.SaveToServer as a callback. The server result is then laid out one RankGrid row per
 * frame by a coroutine, with the user's own row added at the end when their rank falls beyond the
 * returned list. It also opens the add-friend and agree panels and the rank-reward panel that
 * RankGrid uses.
 */
using System.Collections;
using System.Collections.Generic;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 世界排名
/// </summary>
public class RankChild : UIChild {
	[SerializeField]
	GameObject world;
	/// <summary>
	/// 世界排名内容父物体
	/// </summary>
	[SerializeField]
	Transform worldListParent;
	public static RankChild instance;
	[SerializeField]
	Text myRank;
	[SerializeField]
	AddFriendPanel addPanel;
	[SerializeField]
	AgreePanel agreePanel;
	/// <summary>
	/// Reward panel that RankGrid.ClickLingqu opens through instance.
	/// </summary>
	public GameObject paihang;
	private GameObjPool pool = new GameObjPool(false);
	/// <summary>
	/// Rows taken from the pool. clear returns them before each new load.
	/// </summary>
	List<GameObject> list = new List<GameObject>();
	public void OpenPaihang()
	{
		paihang.gameObject.SetActive(true);
	}
	void Awake()
	{
		instance = this;
	}
	public override void Open()
	{
		gameObject.SetActive(true);

		worldOpen();
		SetIndex();
	}


	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Does nothing, so opening with data neither shows the screen nor loads ranks.
	/// </summary>
	public override void Open(object data)
	{
	}
	public void backClick()
	{
		UIRoot.Instance.Close(Code, CloseType.OTHER);
	}

	IEnumerator LaterWordResult()
	{
		yield return 0;
	}

	/// <summary>
	/// Clears first so rows from an earlier load don't stack. The post happens only when
	/// SaveToServer invokes getWorldRank.
	/// </summary>
	public void worldOpen()
	{
		clear();
		world.SetActive(true);
		TimeTick.instance.SaveToServer(getWorldRank);
	}
	void getWorldRank()
	{
		Ex.Post<WorldRankDTO>(this, Mapping.worldRank, null, worldResult);
	}

	void worldResult(ResultDTO<WorldRankDTO> value)
	{
		StartCoroutine(word(value));
	}

	/// <summary>
	/// yield return 0 waits one frame per row, so 50 rows take 50 frames. Ranks are numbered i+1
	/// from list order.
	/// </summary>
	IEnumerator word(ResultDTO<WorldRankDTO> value)
	{
		myRank.text = value.result.myRank.ToString();
		for (int i = 0; i < value.result.list.Length; i++)
		{
			GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/RankGrid"), null);
			go.transform.SetParent(worldListParent);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			RankGrid ig = go.GetComponent<RankGrid>();
			ig.data(i + 1, value.result.list[i]);
			list.Add(go);
			yield return 0;
		}
		// For example, with 50 listed rows and myRank 120, a 51st row shows 120 with the cached
		// user's data.
		if (value.result.myRank > value.result.list.Length)
		{
			GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/RankGrid"), null);
			go.transform.SetParent(worldListParent);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			RankGrid ig = go.GetComponent<RankGrid>();
			ig.data(value.result.myRank, GameCache.user);
			list.Add(go);
			yield return 0;
		}

	}
	void clear()
	{
		foreach (GameObject g in list)
		{
			pool.Destory(g);
		}
		list.Clear();
	}
	public void addOpen(){
		addPanel.open();
	}
	public void agreeOpen()
	{
		agreePanel.open();
	}
}
