/*
 * Shows one inbox row for a gift from a friend. data fills the gift icon, the count and the
 * sender's name and head. Lingqu posts a claim to the server. Back removes the row through the
 * panel and, on state 0, credits the reward locally.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MessgerGiftGird : MonoBehaviour {

    [SerializeField]
    private Image head;
    [SerializeField]
    private Text name;

    [SerializeField]
    private Image gift;
    [SerializeField]
    private Text count;

    [SerializeField]
    private Button lingqu;

    private Messgerpanel panel;

    private PresentModel pm;


    public void data(Messgerpanel p, PresentModel g) {
        panel = p;
        pm = g;
        gift.sprite = ABLoader.LoadSprite(this,spriteType.Item, g.code.ToString());
        count.text = g.count.ToString();

        // Every friend whose id matches friendid overwrites the name and head, so the last match
        // wins. With no match, both keep whatever they held before.
        foreach (int key in GameCache.friends.Keys) {
            if (GameCache.friends[key].id == g.friendid) {
                name.text = Tool.GetString(GameCache.friends[key].name);
                head.sprite =ABLoader.LoadSprite(this, spriteType.Head, GameCache.friends[key].head.ToString());
            }
        }
    }

    public void Lingqu() {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("uid", pm.friendid.ToString());
        Ex.Post<RewardDTO>(this, Mapping.getPresent, dic, Back,null,true);
    }

    public void Back(ResultDTO<RewardDTO> data) {
        // The row is removed before the state is checked, so a failed claim also drops it.
        panel.canlingqu(pm.friendid);

        switch (data.state) {
            case 0:
            RewardDTO reward = new RewardDTO();
            reward.code = data.result.code;
            reward.count = data.result.count;
            GameCache.AddItem(reward);
            GameData.MoneyRefresh();

            GameCache.CheckGet(reward, "好友");
            LocalServer.Instance.SetModel("User", GameCache.user);
                break;
        }
    }
}
