/*
 * Drives the friends screen, which has three modes switched by three buttons: friend ranking, add
 * friend and private messages. The button of the active mode is disabled. Opening the ranking mode
 * fills the player's own card from GameCache.user, loads the sent list into GameCache.send, and
 * hands FriendRank to TimeTick.SaveToServer. The ranking reply becomes pooled FriendsRankGird
 * rows, built one per frame by a coroutine. The list dictionary maps each shown user id to its
 * row; clear and deleteFriend drain it back into the pool. The static instance lets rows reach
 * OpenPk.
 */
using AceUnityTool.engineEx.UI.layout;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友排行榜
/// </summary>
public class FriendsRankChild : UIChild {
  /// <summary>
  /// Set in Awake and cleared in OnDestroy; FriendsRankGird and others call OpenPk through it.
  /// </summary>
  public static FriendsRankChild instance;
  [SerializeField] private Button friendBtn; //好友
  [SerializeField] private Button addFriendBtn; //加好友
  [SerializeField] private Button messageBtn;//私信
  [SerializeField] private GameObject friend;
  [SerializeField] private Transform friendListParent;
  [SerializeField] private InputField myName;  //我的名字
  [SerializeField] private Image myHead;
  [SerializeField] private InputField myId;      //我的id
  [SerializeField] private Text myScore;      //我的积分
  [SerializeField] private FriendsAddPanel addPanel;
  [SerializeField] private Messgerpanel messgerpanel;
  [SerializeField] private FreeOrPk freePkPanel;
  [SerializeField] private GameObject noFriends;
  [SerializeField]
  GameObject parent;
  GameObjPool pool = new GameObjPool(false);
  /// <summary>
  /// Rows currently on screen, keyed by user id; buildRows fills it and clear/deleteFriend return
  /// its rows to pool.
  /// </summary>
  public Dictionary<int, FriendsRankGird> list = new Dictionary<int, FriendsRankGird>();
  public override void Open()
  {
    gameObject.SetActive(true);
    // friendOpen clears old rows before refilling, so calling Open again does not stack a second
    // set.
    friendOpen();
    SetIndex();
  }

  public override void Open(object data)
  {

  }
  //返回
  public void backClick()
  {
    // Refreshes the main scene's friend data before this screen is closed.
    MainScene.Instance.GetFriendMessage();
    UIRoot.Instance.Close(Code);
  }
  void Awake()
  {
    instance = this;
  }
  //打开PK
  public void OpenPk()
  {
    freePkPanel.gameObject.SetActive(true);
  }
  //好友列表被打开
  public void friendOpen()
  {
    // Returning earlier rows first keeps list free of the ids buildRows is about to Add, since
    // Dictionary.Add throws on a duplicate key.
    clear();
    friendBtn.interactable = false;
    addFriendBtn.interactable = true;
    messageBtn.interactable = true;
    myName.text = GameCache.user.name;
    myId.text = "id:" + GameCache.user.id;
    myHead.sprite = ABLoader.LoadSprite(this, spriteType.Head, GameCache.user.head+"");
    myScore.text = "" + GameCache.user.HighScore;
    friend.SetActive(true);
    addPanel.close();
    messgerpanel.close();
    // FriendRank is passed as the callback of SaveToServer rather than posted here.
    TimeTick.instance.SaveToServer(FriendRank);

    // The player's own user is kept in GameCache.friends too; the guard avoids a duplicate-key Add
    // on later opens.
    if (!GameCache.friends.ContainsKey(GameCache.user.id))
    {
      GameCache.friends.Add(GameCache.user.id, GameCache.user);
    }
    Ex.Post<int[]>(this, Mapping.getSendedList, null, SendBack);
  }
  /// <summary>
  /// State 0 appends every returned id to GameCache.send, which buildRows checks to light a row's
  /// gift marker; any other state changes nothing.
  /// </summary>
  public void SendBack(ResultDTO<int[]> data)
  {
    switch (data.state)
    {
      case 0:
        for (int i = 0; i < data.result.Length; i++)
        {
          GameCache.send.Add(data.result[i]);

        }
        break;
      default:
        break;
    }
  }
  public void FriendRank()
  {
    Ex.Post<User[]>(this, Mapping.friendRank, null, friendResult);
  }
  void friendResult(ResultDTO<User[]> value)
  {
    StartCoroutine(buildRows(value));
  }
  IEnumerator buildRows(ResultDTO<User[]> value)
  {
    // One entry counts as no friends, because the player's own entry gets no row below and Length
    // - 1 is reported as the friend count.
    if(value.result.Length<=1)
    {
      noFriends.gameObject.SetActive(true);
    }
    else
    {
      noFriends.gameObject.SetActive(false);
      for (int i = 0; i < value.result.Length; i++)
      {
        GameObject go = pool.Create(Resources.Load("UIPrefab/FriendsRankGird") as GameObject, null);
        go.transform.SetParent(friendListParent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        FriendsRankGird ig = go.GetComponent<FriendsRankGird>();
        // The rank text is the zero-based index i.
        ig.data(i, value.result[i]);
        // The row is registered before the own-id check below, which removes it again for the
        // player's own entry.
        list.Add(value.result[i].id, ig);
        if (GameCache.send.Contains(value.result[i].id))
        {
          // A gift marker shows for ids already in GameCache.send; FriendsRankGird.OpenPk reads
          // this state.
          ig.gift.SetActive(true);
        }
        else
        {
          ig.gift.SetActive(false);
        }
        if (value.result[i].id == GameCache.user.id)
        {
          // The player's own entry gets no row: its object is destroyed and its key taken out of
          // list.
          Destroy(go);
          list.Remove(value.result[i].id);
        }
        else if (!GameCache.friends.ContainsKey(value.result[i].id))
        {
          GameCache.friends.Add(value.result[i].id, value.result[i]);
        }
        
        // One row per frame; FriendAddOpen and MessgerOpen stop a run still in progress with
        // StopAllCoroutines.
        yield return 0;
      }
     
    }
    
    // Reported even on the no-friends branch, e.g. 1 entry gives 0 and 5 entries give 4.
    MissionManager.instance.CheckTasks(TaskType.AddFirend, value.result.Length - 1);
   
  }
  //删除好友
  public void deleteFriend(int uid)
  {
    // A uid of -1 deletes all: it posts deleteFriend for every shown id with no callback and pools
    // every row. Any other uid only removes that local row, sends no request, and must be a key of
    // list.
    if (uid == -1) 
    {
      foreach (int value in list.Keys)
      {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("id", value + "");
        Ex.Post<User[]>(this, Mapping.deleteFriend, data, null);
        pool.Destory(list[value].gameObject);
      }
      list.Clear();
    }
    else
    {
      pool.Destory(list[uid].gameObject);
      list.Remove(uid);
    }
  }
  void clear()
  {
    foreach (FriendsRankGird grid in list.Values)
    {
      pool.Destory(grid.gameObject);
    }
    list.Clear();
  }
  //加好友界面被打开
  public void FriendAddOpen()
  {
    messgerpanel.close();
    clear();
    // Stops a buildRows still running so it cannot add rows after the clear above.
    StopAllCoroutines();
    addPanel.open();
    friendBtn.interactable = true;
    messageBtn.interactable = true;
    addFriendBtn.interactable = false;
    friend.SetActive(false);
  }
  //私信列表被打开
  public void MessgerOpen()
  {
    addPanel.close();
    clear();
    StopAllCoroutines();
    messgerpanel.open();
    friendBtn.interactable = true;
    messageBtn.interactable = false;
    addFriendBtn.interactable = true;
    friend.SetActive(false);
  }

  /// <summary>
  /// 改名
  /// </summary>
  public void reNameClick()
  {
    // Blank or unchanged names are ignored; otherwise the cache is updated, RENAME is posted with
    // no callback and the user model is saved locally right away.
    if (myName.text.Trim() == string.Empty)
    {
      return;
    }
    if (GameCache.user.name == myName.text)
    {
      return;
    }
    GameCache.user.name = myName.text;
    Dictionary<string, string> data = new Dictionary<string, string>();
    data.Add("name",myName.text);
    Ex.Post<object>(this, Mapping.RENAME, data, null);
    LocalServer.Instance.SetModel("User",GameCache.user);
  }

  void OnDestroy()
  {
    instance = null;
  }

}
