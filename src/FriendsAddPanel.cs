/*
 * The add-friend panel lists recommended players as pooled FriendsAddGird rows and sends friend
 * requests by typed id. Rows are added one per frame by the rd coroutine. clear returns them to
 * the pool, and close also stops the coroutine so no row is added after hiding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FriendsAddPanel : MonoBehaviour {
	[SerializeField]
	private Transform listParent;
	[SerializeField]
	private InputField searchIF;
	private GameObjPool pool = new GameObjPool();
	private List<FriendsAddGird> list = new List<FriendsAddGird>();
	public void open(){
		clear ();
		searchIF.text = Tool.GetString ("玩家ID");
		gameObject.SetActive (true);
		// The recommendation request runs as the callback of SaveToServer, so it follows the save.
		TimeTick.instance.SaveToServer (postRecommend, null);

	}
	private void postRecommend(){
		Ex.Post<User[]>(this,Mapping.RECOMMEND,null,recommend,null,true);
	}
	private void clear ()
	{
		for (int i = list.Count - 1; i >= 0; i--) {
			pool.Destory(list[i].gameObject);
		}
		list.Clear();
	}
	public void refresh(){
		clear ();
		Ex.Post<User[]>(this,Mapping.RECOMMEND,null,recommend,null,true);
	}

	public void addSearch(){
		// Blank text is ignored, and so is text that does not parse as an int. An id already in
		// GameCache.friends shows a message instead of posting.
		if (searchIF.text.Trim () != string.Empty) {
			int uid;
			if(!int.TryParse(searchIF.text.Trim(), out uid)){
				return;
			}
			if(GameCache.friends.ContainsKey(uid)){
				ImageShow.instance.Open(17);
				return;
			}
			Dictionary<string,string> dic = new Dictionary<string, string>();
			dic.Add("uid",searchIF.text.Trim());
			Ex.Post<User[]>(this,Mapping.addFriend,dic);
			ImageShow.instance.Open (6);
			searchIF.text = string.Empty;
		}
	}

	private void recommend(ResultDTO <User[]> value){
		StartCoroutine ("rd", value);
	}

	private IEnumerator rd(ResultDTO <User[]> value){
		// Yielding after each row spreads the list over frames, one row per frame.
		for (int i = 0; i < value.result.Length; i++) {
			GameObject go = pool.Create(Resources.Load ("UIPrefab/FriendsAddGird") as GameObject);
			go.transform.SetParent (listParent);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			FriendsAddGird ig = go.GetComponent<FriendsAddGird> ();
			ig.data (value.result [i]);
			list.Add (ig);
			yield return 0;
		}
	}
	public void close(){
		gameObject.SetActive (false);
		clear ();
		StopAllCoroutines ();
	}
}
