/*
 * Shows one row of the task window. Open(Mission) shows a live mission: typeO 1 as a daily task
 * with a claim button, any other value as an achievement with progress. Open(int) shows a finished
 * achievement from GameData.taskMap and keeps no model. Click sends only a complete live mission
 * to MissionManager, and CB applies the reward and redraws MissionChild or Fight_UI.
 */
using UnityEngine;
using UnityEngine.UI;
//临时备注：任务界面

#region...
public class MissionGrid : MonoBehaviour {
    [SerializeField]
    private Sprite baseSprite;

    [SerializeField]
    private Sprite meSprite;
    [SerializeField]
    private Image bg;
    [SerializeField]
    private Text instroduce;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text count;

    [SerializeField]
    private GameObject achi;
    [SerializeField]
    private Image fill;
    [SerializeField]
    private Text fillcount;

    [SerializeField]
    private Sprite sps;

    [SerializeField]
    private Image lingqu;

    [SerializeField]
    private Image chengjiu;
    [SerializeField]
    private Image Areadylingqu;

    [SerializeField]
    private Image canLingqu;
    [SerializeField]
    private Text jifen;

    private Mission model;

    //每日任务
    public void Open(Mission data) {
        model = data;
        instroduce.text = Tool.GetString(model.task.description);
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, model.task.objId.ToString());
        count.text = "X" + model.task.num;
        // typeO 1 marks a daily task; every other value is treated as an achievement.
        if (model.task.typeO == 1) {
            jifen.gameObject.SetActive(false);
            Areadylingqu.gameObject.SetActive(false);
            achi.SetActive(false);
            canLingqu.gameObject.SetActive(false);
            lingqu.gameObject.SetActive(true);
            if (model.Complete) {
                // The claim button stays visible but is clickable only once the mission is
                // complete.
                lingqu.GetComponent<Button>().interactable = true;
                bg.sprite = meSprite;
            } else {
                lingqu.GetComponent<Button>().interactable = false;
                bg.sprite = baseSprite;
            }
        } else {
            jifen.gameObject.SetActive(true);
            achi.SetActive(true);
            lingqu.gameObject.SetActive(false);
         
            if (model.Complete) {
                canLingqu.gameObject.SetActive(true);
                achi.SetActive(false);
                bg.sprite = meSprite;
            } else {
                // Count 3 of number 8 gives 37.5, cut to 37%, and a fill of 0.375.
                fillcount.text = ((int)(((float)model.Count) / (model.task.number) * 100)).ToString() + "%";
                fill.sprite = sps;
                fill.fillAmount = (float)model.Count / model.task.number;
                Areadylingqu.gameObject.SetActive(false);
                canLingqu.gameObject.SetActive(false);
                bg.sprite = baseSprite;
            }
        }
    }

    //成就
    public void Open(int id) {

        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        // A null model makes Click ignore this row.
        model = null;
        if (!GameData.taskMap.ContainsKey(id)) {
            // An id missing from taskMap hides the row instead of showing stale text.
            gameObject.SetActive(false);
            return;
        }
        Task t = GameData.taskMap[id];
        instroduce.text = Tool.GetString(t.description);
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, t.objId.ToString());
        count.text = "X" + t.num;
        lingqu.gameObject.SetActive(false);
        achi.SetActive(false);
        jifen.gameObject.SetActive(false);
        Areadylingqu.gameObject.SetActive(true);
        bg.sprite = meSprite;
    }

    public void Click() {
        // Rows from Open(int) and incomplete missions do nothing here.
        if (model == null) {
            return;
        }
        if (!model.Complete) {
            return;
        }
        MissionManager.instance.SendToServer(model.task.id, CB);
    }

    public void CB(RewardDTO reward) {
        if (reward != null) {
            //弹UI
            ImageShow.instance.Open(3);
            //每日任务
            if (model.task.typeO == 1) {
                // With the task window open, refreshTip(true) rebuilds the achievement tab.
                // Refresh(0) then switches back to a fresh daily list, which returns this row to
                // the pool.
                if (MissionChild.instance != null) {
                    GameData.MoneyRefresh();
                    MissionChild.instance.refreshTip(true);
                    MissionChild.instance.Refresh(0);
                } else if (Fight_UI.instance != null) {
                    Fight_UI.instance.refreshPase();
                }
                GameCache.CheckGet(reward, "日常");
            } else {
                //刷new积分
                if (MissionChild.instance != null) {
                    MissionChild.instance.jifenText.text = (MissionManager.instance.GetAchiRate() * 100) + "%";
                }
                // The row is hidden now; refreshTip(true) below rebuilds the achievement list from
                // MissionManager.
                gameObject.SetActive(false);
                //刷新new成就提示
                if (MissionChild.instance != null) {
                    MissionChild.instance.refreshTip(true);
                }
                GameCache.CheckGet(reward, "成就");
            }
            GameData.MoneyRefresh();
        } else {
            // A null reward means the submission failed, so only a warning is shown.
            TipMessage.Instance.SyncWarrning("提交出错");
        }
    }
}
#endregion
