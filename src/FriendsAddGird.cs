/*
 * One recommended-player row. data stores the User and fills the row, and AddFriend posts that
 * user's id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriendsAddGird : MonoBehaviour {
	[SerializeField]
	private Image head;
	[SerializeField]
	private Text nameTxt;
	[SerializeField]
	private Text scoreTxt;
	
	public User dt;

	public void data (User u){
		dt = u;
		head.sprite=ABLoader.LoadSprite (this, spriteType.Head, u.head.ToString ());
		nameTxt.text=Tool.GetString(u.name);
		scoreTxt.text=u.HighScore.ToString();
	}

	public void AddFriend(){
		Dictionary<string,string> dic = new Dictionary<string, string>();
		dic.Add("uid",dt.id.ToString());
		// The post is sent without a result callback, and the confirmation image and the hiding of
		// the row happen right away.
		Ex.Post<User[]>(this,Mapping.addFriend,dic);
		ImageShow.instance.Open (6);
		gameObject.SetActive (false);
	}
}
