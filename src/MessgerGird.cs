/*
 * Shows one friend-request row in the inbox. data fills in the requester's name and head, and
 * agree or disagree posts the answer with no callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Object = System.Object;

// 临时备注：站内信
public class MessgerGird : MonoBehaviour {

    [SerializeField]
    private Image head;
    [SerializeField]
    private Text name;

    private Messgerpanel panel;

    private User user;

    public void data(Messgerpanel p, User u) {
        panel = p;
        user = u;
        name.text = Tool.GetString(u.name);
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head.ToString());
    }

    public void agree() {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("uid", user.id.ToString());
        Ex.Post<object>(this, Mapping.agreeFriend, dic, null);
        // The row leaves the panel straight away, without waiting for the server's reply.
        panel.disGrid(user.id);
    }

    public void disagree() {

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("uid", user.id.ToString());
        // This sends the same uid payload as agree; only the mapping differs.
        Ex.Post<object>(this, Mapping.DISAGREE, dic, null);
        panel.disGrid(user.id);
    }
}
