/*
 * Progress bar for the run. Update sets targetFill to the player's z distance past startPosition
 * divided by fullCount; with start 100, full 500 and the player at 350, it shows 0.5. OpenNormal
 * and OpenReward set the segment and LastDis (the current z, or 0 for the reward run), and
 * OpenNormal also sets the level label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_Process : MonoBehaviour
{
    [SerializeField]
    private Image targetFill;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Image wing;

    private float fullCount;
    private float startPosition;

    private int type;

    void Start()
    {
        // For FightType above 2, the first child is hidden.
        if (GameCache.FightType > 2)
            transform.GetChild(0).gameObject.SetActive(false);
        wing.sprite = ABLoader.LoadSprite(this, spriteType.Item, GameCache.user.wing.ToString());
    }

    public void OpenNormal(string level, float StartPosition,int FullCount)
    {
        PlayerController_Fight.instance.LastDis = PlayerController_Fight.instance.transform.position.z;
        fullCount = FullCount;
        startPosition = StartPosition;
        this.level.text = level;
    }

    public void OpenReward(float StartPosition, int FullCount)
    {
        PlayerController_Fight.instance.LastDis = 0;
        fullCount = FullCount;
        startPosition = StartPosition;
    }

    void Update()
    {
        if (PlayerController_Fight.instance == null)
            return;
        float dis = PlayerController_Fight.instance.transform.position.z - startPosition;
        // Image clamps fillAmount to 0–1, so before the start the bar is empty and past the end it
        // is full.
        targetFill.fillAmount = dis / fullCount;
    }
}
