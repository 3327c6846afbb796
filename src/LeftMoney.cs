/*
 * Shows the user's Note and Candy balances and redraws them on every GameData.moneyRefresh event.
 * Start also draws once, so values appear before the first event, and OnDestroy unsubscribes. The
 * add buttons open the PAY UI with 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

//临时备注：左上角金币银币显示
public class LeftMoney : MonoBehaviour {
    [SerializeField]
    private Text yinfu;
    [SerializeField]
    private Text candy;

    private void Start() {
        GameData.moneyRefresh += GameData_moneyRefresh;
        GameData_moneyRefresh();
    }

    private void GameData_moneyRefresh() {
        yinfu.text = GameCache.user.Note.ToString();
        candy.text = GameCache.user.Candy.ToString();
    }

    private void OnDestroy() {
        GameData.moneyRefresh -= GameData_moneyRefresh;
    }

    public void AddYinfu() {
        UIRoot.Instance.Open((int)UIType.PAY, 1);
    }

    public void AddCandy() {
        UIRoot.Instance.Open((int)UIType.PAY, 2);
    }
}
