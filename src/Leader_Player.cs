/*
 * Guides a tutorial step that runs while id 3 is not in GameCache.leadIds. It shows a cover, lifts
 * playerclick above it with a sorting canvas and sets its price text to 0. After that click it
 * lifts winbtn instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Leader_Player : MonoBehaviour
{
    [SerializeField]
    private GameObject cover;
    [SerializeField]
    private Button playerclick;
    [SerializeField]
    private Button winbtn;
    [SerializeField]
    private RectTransform wincontant;

    private void Open() {
        if (GameCache.leadIds.Contains(3)) {
            return;
        }
        cover.SetActive(true);
        AddCanvas(playerclick);
        playerclick.onClick.AddListener(PlayerClick);
        playerclick.gameObject.SetActive(true);
        playerclick.transform.FindChild("price").GetComponent<Text>().text = "0";
    }
    private void PlayerClick() {
        // Dropping the order to 2 keeps the button's canvas but lets it fall below the lifted
        // winbtn at order 30.
        playerclick.GetComponent<Canvas>().sortingOrder = 2;
        playerclick.onClick.RemoveListener(PlayerClick);
        AddCanvas(winbtn);
        winbtn.onClick.AddListener(WinBtnClick);
    }

    private void WinBtnClick() {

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
