/*
 * Lists pending friend applications as pooled grid items keyed by applicant id, and removes them
 * once handled. open clears old grids, shows the panel and posts APPLY_FRIEND; the applys callback
 * builds a grid per returned user and passes it this panel. disGrid removes a single grid by id
 * or, given -1, posts an agreeFriend request for every listed id and removes all grids.
 */
using UnityEngine;
using System.Collections.Generic;
using AceUnityTool;


public class AgreePanel : MonoBehaviour {

    [SerializeField]
    private Transform listParent;
    /// <summary>
    /// 缓存池
    /// </summary>
    private GameObjPool pool = new GameObjPool(false);

    /// <summary>
    /// Keyed by user id; the Add in applys throws if the same id is returned twice.
    /// </summary>
    private Dictionary<int, AgreeGrid> list = new Dictionary<int, AgreeGrid>();
    
    public void open()
    {
        clear();
        gameObject.SetActive(true);
        Ex.Post<User[]>(this, Mapping.APPLY_FRIEND, null, applys, null, true, null);
    }

    private void clear()
    {
      foreach (AgreeGrid item in list.Values)
        {
            pool.Destory(item.gameObject);
        }

        list.Clear();
    }

    private void applys(ResultDTO<User[]> value)
    {
        for (int i = 0; i < value.result.Length; i++)
        {
            GameObject go = pool.Create((GameObject)Resources.Load("UIPrefab/AgreeGrid"), listParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            AgreeGrid ag = go.GetComponent<AgreeGrid>();
            ag.data(this,value.result[i]);
            list.Add(value.result[i].id, ag);
        }
    }

    public void disGrid(int uid)
    {
        // -1 acts as "accept all" rather than as a real user id.
        if(uid == -1)
        {
            foreach (var item in list.Keys)
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                map.Add("uid", item.ToString());
                Ex.Post<object>(this, Mapping.agreeFriend, map, null, null, false, null);
                pool.Destory(list[item].gameObject);
            }
            list.Clear();
            return;
        }
        // The indexer throws KeyNotFoundException for an id that is not listed.
        pool.Destory(list[uid].gameObject);
        list.Remove(uid);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }

}
