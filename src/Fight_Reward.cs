/*
 * Runs a chest-opening reward popup. Open shows how many chests remain and waits for the intro
 * animations or a one-second delay before it accepts taps. Each chest tap draws a weighted random
 * reward from GameData.BaoxiangsuijiMap, adds it through GameCache and shows its icon and amount.
 * Each icon tap then either goes back to the chest view with the remaining count, or closes once
 * index reaches FightState.instance.rewardIndex. The enable flag gates both taps, so one step must
 * finish before the next, and closing always reopens the win page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class Fight_Reward : MonoBehaviour {
    [SerializeField]
    private Text number;
    [SerializeField]
    private GameObject buttom;
    [SerializeField]
    private GameObject top;
    [SerializeField]
    private Image getIcon;
    [SerializeField]
    private Text icontext;
    [SerializeField]
    private AnimationCallBack baoxiangCB;
    [SerializeField]
    private AnimationCallBack itemCB;
    [SerializeField]
    private Fight_WinPage winPage;

    /// <summary>
    /// Counts chests opened since Open. iconClick compares it with FightState.instance.rewardIndex,
    /// not with the count passed to Open.
    /// </summary>
    private int index;
    /// <summary>
    /// Animation callbacks or the delay coroutine set this to true, and each accepted tap clears
    /// it, so taps made during a transition are ignored.
    /// </summary>
    private bool enable;
    private System.Random random = new System.Random();
    public void Open(int count)
    {
        index = 0;
        // A zero or negative count skips the popup and goes straight to the win page through
        // Close.
        if (count <= 0)
        {
            Close();
            return;
        }
        number.text = count.ToString();
        enable = false;
        baoxiangCB.Open(Baoxiang, null);
        itemCB.Open(iconCB, null);
        top.SetActive(false);
        buttom.SetActive(true);
        gameObject.SetActive(true);
        StartCoroutine(latar());
    }

    public void Baoxiang(object value)
    {
        enable = true;
    }

    public void iconCB(object value)
    {
        enable = true;
        icontext.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the amount text and re-enables taps after one second, so a freshly shown chest can't
    /// be tapped at once.
    /// </summary>
    private IEnumerator latar()
    {
        yield return new WaitForSeconds(1f);
        icontext.gameObject.SetActive(false);
        enable = true;
    }

    public void baoxiangClick()
    {
        if (!enable)
            return;
        enable = false;

        buttom.SetActive(false);
        top.SetActive(true);

        int hard = GameData.roadLevels[this.index].Hards[0];
        // Weighted draw: key falls in 0..9999, and each entry's gailv is subtracted in order until
        // key reaches zero or below. For example, with weights 3000 and 7000 and key 4500, the key
        // becomes 1500 and then -5500, so the second entry wins.
        int key = random.Next(0, 10000);
        RewardDTO reward = null;
        for (int i = 0; i < GameData.BaoxiangsuijiMap.Length; i++)
        {
            key -= GameData.BaoxiangsuijiMap[i].gailv;
            if (key <= 0)
            {
                reward = new RewardDTO();
                reward.code = GameData.BaoxiangsuijiMap[i].rewardid;
                reward.count = GameData.BaoxiangsuijiMap[i].numberO;
                break;
            }
        }
        // If the weights add up to less than the drawn key, the first entry is used.
        if (reward == null)
        {
            reward = new RewardDTO();
            reward.code = GameData.BaoxiangsuijiMap[0].rewardid;
            reward.count = GameData.BaoxiangsuijiMap[0].numberO;
        }
        GameCache.AddItem(reward, true, -1);

        getIcon.sprite = ABLoader.LoadSprite(this, spriteType.Item, reward.code.ToString());
        icontext.text = reward.count.ToString();
        this.index++;

        GameCache.CheckGet(reward, "宝箱");
    }

    public void iconClick()
    {
        if (!enable)
            return;

        enable = false;
        // When all chests are opened the popup closes. Otherwise it shows the remainder, for
        // example rewardIndex 3 minus index 1 gives 2.
        if (index == FightState.instance.rewardIndex)
        {
            Close();
            return;
        }
        number.text = (FightState.instance.rewardIndex - index).ToString();
        buttom.SetActive(true);
        top.SetActive(false);
        StartCoroutine(latar());
    }

    public void Close()
    {
        gameObject.SetActive(false);
        winPage.Openself();
    }
}
