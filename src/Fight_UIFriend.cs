/*
 * Fills a head-to-head panel with the opponent's name, head sprite and high score from
 * GameCache.Fight_Friend, then shows it. Open sets check, which Update requires before it compares
 * the running score against that high score, and SetDark clears check again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_UIFriend : MonoBehaviour {
    [SerializeField]
    private Image friendIcon;
    [SerializeField]
    private Text friendName;
    [SerializeField]
    private Text friendDis;
    [SerializeField]
    private Text friendNum;
    [SerializeField]
    private Color[] colors;
    private float time;
    private bool check;
    public void Open()
    {
        friendName.text = GameCache.Fight_Friend.name;
        friendIcon.sprite = ABLoader.LoadSprite(this, spriteType.Head,GameCache.Fight_Friend.head.ToString());
        friendDis.text = GameCache.Fight_Friend.HighScore.ToString();

        gameObject.SetActive(true);
        check = true;
    }
    void Update()
    {
        if (!check)
            return;
        if (FightState.instance.gameState != GameState.Run)
            return;
        int point = (int)FightState.instance.GamePoint;
        if (point < GameCache.Fight_Friend.HighScore)
        {
            
        }
    }
    void SetDark()
    {
        check = false;
    }
}
