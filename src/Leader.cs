/*
 * Runs tutorial steps that show a cover object and lift one button above it until the player
 * clicks that button. AddCanvas gives the button its own sorting canvas. Each click handler undoes
 * that canvas, hides the cover and unhooks itself. The playerBtn and missionBtn handlers also
 * record a step id in GameCache.leadIds, so Open skips those steps later. The static instance is
 * set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏引导类
/// </summary>
public class Leader : MonoBehaviour
{
    [SerializeField]
    private GameObject cover;

    [SerializeField]
    private Button playerBtn;
    [SerializeField]
    private Button missionBtn;
    [SerializeField]
    private Button enterGame;
    public static Leader instance;

    private void Start() {
        instance = this;
    }
    private void Open() {
        // Only one step is shown per call: id 2 comes first, and id 8 only once 2 is recorded.
        if (!GameCache.leadIds.Contains(2)) {
            //玩家编辑界面
            cover.SetActive(true);
            AddCanvas(playerBtn);
            playerBtn.onClick.AddListener(PlayerClick);

        } else if (!GameCache.leadIds.Contains(8)) {
            cover.SetActive(true);
            AddCanvas(missionBtn);
            missionBtn.onClick.AddListener(MissionClick);
        }
    }

    public void PlayerClick() {
        cover.SetActive(false);
        playerBtn.onClick.RemoveListener(PlayerClick);
        // The raycaster is destroyed first because it requires the Canvas on the same object.
        Destroy(playerBtn.GetComponent<GraphicRaycaster>());
        Destroy(playerBtn.GetComponent<Canvas>());
        GameCache.leadIds.Add(2);
    }

    public void MissionClick() {  
        cover.SetActive(false);
        missionBtn.onClick.RemoveListener(MissionClick);
        Destroy(missionBtn.GetComponent<GraphicRaycaster>());
        Destroy(missionBtn.GetComponent<Canvas>());  
        GameCache.leadIds.Add(8);
    }

    public void EnterGame() {
        cover.SetActive(true);
        AddCanvas(enterGame);
        enterGame.onClick.AddListener(EnterGameClick);

    }

    public void EnterGameClick() {
        cover.SetActive(false);
        Destroy(enterGame.GetComponent<GraphicRaycaster>());
        Destroy(enterGame.GetComponent<Canvas>());
        enterGame.onClick.RemoveListener(EnterGameClick);
    }

    private Canvas AddCanvas(Button btn) {
        Canvas c = btn.GetComponent<Canvas>();
        if (c == null) {
            c = btn.gameObject.AddComponent<Canvas>();
            btn.gameObject.AddComponent<GraphicRaycaster>();
        }
        c.sortingOrder = 30;
        c.overrideSorting = true;
        return c;
    }
}
