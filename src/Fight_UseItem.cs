/*
 * Runs one in-run item button. Use spends one of item id from GameCache.items only while running,
 * off cooldown and with stock, then applies the effect using the number from the first obstacle
 * whose iconId matches, saves the new count and reports the use. Update then drains a fill from 1
 * to 0 over cooling seconds. Open refreshes the count and can cancel a cooldown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Fight_UseItem : MonoBehaviour {

    [SerializeField]
    private int id;
    [SerializeField]
    private float cooling;
    [SerializeField]
    private GameItemType type;

    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text count;
    [SerializeField]
    private Image fileeImage;

    private float time;
    private bool check;

    void Start()
    {
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, this.id.ToString());
    }

    public void Open(bool clearTime)
    {
        if (GameCache.items.ContainsKey(id))
        {
            count.text = "X" + GameCache.items[id].Count;
        }
        else
        {
            count.text = "X0";
        }
        if (clearTime)
        {
            check = false;
            time = 0;
            fileeImage.fillAmount = 0;
        }
    }

    public void Use()
    {
        if (FightState.instance.gameState != GameState.Run)
            return;
        // A nonzero time means a cooldown is running. Update resets it to exactly 0 when the
        // cooldown ends.
        if (time != 0)
            return;
        if (!GameCache.items.ContainsKey(id)||GameCache.items[id].Count == 0)
            return;
        GameCache.items[id].Count--;
        Umeng.GA.Use(GameData.item[id].name, 1, GameData.item[id].price);
        count.text = "X" + GameCache.items[id].Count;
        time = cooling;
        fileeImage.fillAmount = 1;
        check = true;
        // First throws InvalidOperationException if no obstacle entry has this iconId.
        PlayerController_Fight.instance.itemeffect.Open(type, GameData.obstacleMap.Values.First(o => o.iconId == id).number);
        MissionManager.instance.CheckTasks(TaskType.Use, 1, id);
        LocalServer.Instance.SetModel("Item_" + id, GameCache.items[id]);
        SDKUnityCore.DP_UseItem("跑酷消费", GameData.item[id].name, 1);
    }

    void Update()
    {
        if(check)
        {
            if (time > 0)
            {
                // Fill is the remaining fraction, for example cooling 10 with 4 left gives 0.4.
                fileeImage.fillAmount = time / cooling;
                time -= Time.deltaTime;
            }
            else
            {
                time = 0;
                fileeImage.fillAmount = 0;
            }
        }
    }
}
