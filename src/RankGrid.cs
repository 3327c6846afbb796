/*
 * Fills one world-ranking row with rank, name, head and score, highlights the current user's row,
 * and manages a reward-claim button for ranks up to 30. The rank is stored as text in idTxt and
 * parsed back when the button is pressed. ClickLingqu picks the reward from that rank and fills
 * the shared RewardPanel. BackResult adds a server-granted reward to the cached currencies or
 * items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankGrid : MonoBehaviour {
	[SerializeField]
	Text idTxt;
	[SerializeField]
	Text nameTxt;
	[SerializeField]
	Text scoreTxt;
	[SerializeField]
	Sprite baseSprite;
	[SerializeField]
	Sprite meSprite;
	[SerializeField]
	Image bg;
    [SerializeField]
    Image head;
    [SerializeField]
	Button lingqu;
    [SerializeField]
    Image top;
	void Start () {
		
	}
	
	void Update () {
		
	}
	/// <summary>
	/// Ranks 1 to 3 also get a medal sprite loaded from Resources by rank number.
	/// </summary>
	public void data(int rank,User u)
	{

        if (rank<=3)
        {
            top.sprite = Resources.Load<Sprite>("Sprite/Rank_"+rank);
            top.gameObject.SetActive(true);
        }
        else
        {
            top.gameObject.SetActive(false);
        }
        idTxt.text = rank.ToString();
		nameTxt.text = Tool.GetString(u.name);
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head.ToString());
		scoreTxt.text = u.HighScore.ToString();
		// Only the user's own row gets meSprite and, at rank 30 or better, a visible claim button.
		if (u.id == GameCache.user.id)
        {
            bg.sprite = meSprite;
            if (int.Parse(idTxt.text)<=30)
            {
                lingqu.gameObject.SetActive(true);
            }
            else
            {
                lingqu.gameObject.SetActive(false);
            }
        }
		else
        {
            bg.sprite = baseSprite;
            lingqu.gameObject.SetActive(false);
        }
        // Interactability is set for every row ranked 30 or better, including rows whose button is
        // hidden. It is enabled only once the current time is past nextrankTime.
        if (int.Parse(idTxt.text) <= 30)
        {
            if (DateTime.Now > Convert.ToDateTime(GameCache.user.nextrankTime))
            {
                lingqu.interactable = true;

            }
            else
            {
                lingqu.interactable = false;
            }
        }
	}

    /// <summary>
    /// Rechecks the time, then disables the button before anything else, so a second press can't
    /// claim again. The reward is looked up from the rank in idTxt. Only codes 30007 and 30008 open
    /// the reward panel; other codes just leave the button disabled.
    /// </summary>
    public void ClickLingqu()
    {
        if (DateTime.Now > Convert.ToDateTime(GameCache.user.nextrankTime))
        {
            lingqu.interactable = false;
            RewardDTO reward = Tool.getWorldReward(int.Parse(idTxt.text));
            if (reward.code == 30007)
            {
                RankChild.instance.OpenPaihang();// 打开领取排行奖励界面
                RewardPanel.instance.num.text = reward.count + string.Empty;
                GameData.MoneyRefresh();
                RewardPanel.instance.Head.sprite = ABLoader.LoadSprite(this, spriteType.Item, reward.code.ToString());
                RewardPanel.instance.jingbi.gameObject.SetActive(true);
                RewardPanel.instance.mogu.gameObject.SetActive(false);
            }
            if (reward.code == 30008)
            {
                RankChild.instance.OpenPaihang();// 打开领取排行奖励界面
                RewardPanel.instance.num.text = reward.count + string.Empty;

                GameData.MoneyRefresh();
                RewardPanel.instance.Head.sprite = ABLoader.LoadSprite(this, spriteType.Item, reward.code.ToString());
                RewardPanel.instance.mogu.gameObject.SetActive(true);
                RewardPanel.instance.jingbi.gameObject.SetActive(false);
            }

        }
    }

    public void BackResult(ResultDTO<RewardDTO> data)
    {

        // A non-zero state changes nothing, and the button stays as it was.
        if (data.state != 0)
        {
        }
        else
        {
            lingqu.interactable = false;

            // A new code goes to Note for 30007 and to Candy for 30008, and any other code becomes
            // a new UserItem. A code already in items just gains the count: stock 2 plus reward 3
            // gives 5.
            if (!GameCache.items.ContainsKey(data.result.code))
            {
                UserItem u = new UserItem();
                u.itemId = data.result.code;
                u.Count = data.result.count;
                Role r = new Role();
                r.suit = data.result.code;
                if (data.result.code == 30007)// 奖励金币
                {
                    GameCache.user.Note += data.result.count;
                    GameData.MoneyRefresh();
                }
                else if (data.result.code == 30008)//奖励糖果
                {
                    GameCache.user.Candy += data.result.count;
                    GameData.MoneyRefresh();
                }
                else
                {
                    GameCache.items.Add(data.result.code, u);
                }
            }
            else
            {
                GameCache.items[data.result.code].Count += data.result.count;
            }
        }
    }
}
