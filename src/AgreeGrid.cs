/*
 * Row for one incoming friend request. data must run first, because it stores the owning
 * AgreePanel and the User that agree and disagree read. Each of those two posts the user's id
 * under the key uid to its own Mapping path, then has the panel drop the row by that id.
 */
using AceEngine.Network;
using AceEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AgreeGrid : MonoBehaviour
{

    [SerializeField]
    private Image head;
    [SerializeField]
    private Text name;

    private AgreePanel panel;

    private User user;

    public void data(AgreePanel p, User u)
    {
        this.panel = p;
        this.user = u;
        this.name.text = u.name;
    }

    public void agree()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("uid", user.id.ToString());
        this.Post<object>(Mapping.agreeFriend, dict);
        panel.disGrid(user.id);
    }

    public void disagree()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("uid", user.id.ToString());
        this.Post<object>(Mapping.DISAGREE, dict);
        panel.disGrid(user.id);
    }
}
