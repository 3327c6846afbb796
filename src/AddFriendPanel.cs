/*
 * Shows recommended users as pooled grid items and sends friend requests, either to every listed
 * user or to an ID typed into the search field. open and refresh both empty the list, re-enable
 * the add-all button and post a RECOMMEND request whose callback, recommend, builds one grid per
 * returned user; open sends that request only from inside TimeTick's SaveToServer callback. The
 * list field tracks the grids now shown, so clear can return each to the pool and addAll can read
 * each grid's user id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool;

public class AddFriendPanel : MonoBehaviour
{

    [SerializeField]
    private Transform listParent;
    [SerializeField]
    private InputField searchIF;
    [SerializeField]
    private Button allBtn;

    /// <summary>
    /// 缓存池
    /// </summary>
    private GameObjPool pool = new GameObjPool(false);

    /// <summary>
    /// Grids currently displayed, in the order recommend created them; only clear empties it.
    /// </summary>
    private List<AddFriendGrid> list = new List<AddFriendGrid>();

    public void open()
    {
        clear();
        allBtn.interactable = true;
        gameObject.SetActive(true);
        TimeTick.instance.SaveToServer(() => {
            Ex.Post<User[]>(this, Mapping.RECOMMEND, null, recommend, null, true, null);
        }, null);
       
    }

    private void clear()
    {

        // Returns every shown grid object to the pool, then empties the list so no stale grid
        // references remain.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            pool.Destory(list[i].gameObject);
        }
        list.Clear();

    }

    /// <summary>
    /// 刷新推荐朋友
    /// </summary>
    public void refresh()
    {
        clear();
        allBtn.interactable = true;
        Ex.Post<User[]>(this, Mapping.RECOMMEND, null, recommend, null, true, null);

    }

    /// <summary>
    /// 添加全部好友
    /// </summary>
    public void addAll()
    {
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            // Concatenating with an empty string turns the numeric id into the string value the
            // request map needs.
            map.Add("uid", list[i].dt.id + "");
            Ex.Post<User[]>(this, Mapping.addFriend, map, null, null, false, null);
        }
        TipMessage.Instance.SyncWarrning("请求已发送");
        // Stays disabled after one batch so it cannot be sent twice; open and refresh re-enable
        // it.
        allBtn.interactable = false;
    }

    /// <summary>
    /// 通过ID添加好友
    /// </summary>
    public void addSearch()
    {
        // Blank or whitespace-only input sends nothing and leaves the field unchanged.
        if(searchIF.text.Trim() != string.Empty)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("uid", searchIF.text.Trim());
            Ex.Post<User[]>(this, Mapping.addFriend, map, null, null, false, null);
            TipMessage.Instance.SyncWarrning("请求已发送");
            searchIF.text = string.Empty;
        }
       
    }

    private void recommend(ResultDTO<User[]> value)
    {
        // Grids are appended to whatever is already listed, which is why open and refresh call
        // clear first.
        for (int i = 0; i < value.result.Length; i++)
        {
            GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/AddFriendGrid"), listParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            AddFriendGrid ag = go.GetComponent<AddFriendGrid>();
            ag.data(value.result[i]);
            list.Add(ag);
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }

}
