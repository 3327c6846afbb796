/*
 * Purchase popup for item 30010. t is the quantity, and the price text is kept at t * 2. The
 * plus/minus buttons step t once, and holding them runs ForAdd/ForReduce, which are started and
 * stopped by name. BuySuiPian checks Candy against the shown price, adds t of item 30010, and
 * spends the candy. It then updates the count on InstrumentsChild, saves the user and reports the
 * purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class InstrumentsBuyGird : MonoBehaviour, IPointerClickHandler
{
  /// <summary>
  /// Used by InstrumentsChild.OpenBuy to reset quantity and price.
  /// </summary>
  public static InstrumentsBuyGird instance;
  public Text buySuiPianNumer;
  public int t;
  public Text haveSuiPianNumber;
  public Text buySuiPianPrice;
  private float addTime;
  private float reduceTime;
  void Awake()
  {
    instance = this;
  }
  void Start()
  {
    // Item 30010 must already be in GameCache.items; InstrumentsGird.Init adds it with count 0
    // when missing.
    haveSuiPianNumber.text = GameCache.items[30010].Count + "";
    buySuiPianNumer.text = "1";
    buySuiPianPrice.text = "2";
    t = int.Parse(buySuiPianNumer.text);
  }
  void OnDestroy()
  {
    instance = null;
  }
  void Update()
  {

  }
  public void Add()
  {
    t++;
    buySuiPianNumer.text = t + "";
    buySuiPianPrice.text = t * 2 + "";
  }
  public void Reduce()
  {
    // Clamped at 1: t of 1 becomes 0, then is set back to 1.
    t--;

    if (t <= 1)
    {
      t = 1;
    }
    buySuiPianNumer.text = t + "";
    buySuiPianPrice.text = t * 2 + "";
  }
  public void ForAdds()
  {
    // Started by string name so StopForAdds can stop it with the same string.
    StartCoroutine("ForAdd");
  }
  private IEnumerator ForAdd()
  {
    addTime = 0;
    while (true)
    {
      addTime += Time.deltaTime;
      // Once the hold passes 0.5 seconds, t rises by one every frame, e.g. about 30 more per
      // second at 60 frames per second.
      if (addTime > 0.5f)
      {
        t++;
        buySuiPianNumer.text = t + "";
        buySuiPianPrice.text = t * 2 + "";
      }
      yield return 0;
    }
  }
  public void StopForAdds()
  {
    StopCoroutine("ForAdd");
  }
  public void ForReduces()
  {
    StartCoroutine("ForReduce");
  }
  private IEnumerator ForReduce()
  {
    // Mirrors ForAdd, stepping down each frame after 0.5 seconds and never below 1.
    reduceTime = 0;
    while (true)
    {
      reduceTime += Time.deltaTime;
      if (reduceTime > 0.5f)
      {

        t--;
        if (t <= 1)
        {
          t = 1;
        }
        buySuiPianNumer.text = t + "";
        buySuiPianPrice.text = t * 2 + "";
      }
      yield return 0;
    }
  }
  public void StopForReduces()
  {
    StopCoroutine("ForReduce");
  }
  /// <summary>
  /// 购买碎片
  /// </summary>
  public void BuySuiPian()
  {
    // The price is read back from the label, which Add, Reduce and the hold loops keep equal to t
    // * 2.
    if (GameCache.user.Candy < int.Parse(buySuiPianPrice.text))
    {
      ImageShow.instance.Open(9);
      return;
    }

    RewardDTO reward = new RewardDTO();
    reward.code = 30010;
    reward.count = t;
    GameCache.AddItem(reward);
    GameCache.user.UseCandy(t * 2);
    Umeng.GA.Buy(GameData.item[30010].name, 1, GameData.item[30010].price);
    // The InstrumentsChild counter text grows by t and is copied here; indexChange then redraws
    // the tiles from it.
    InstrumentsChild.instance.gameSuiPianNumer.text = (int.Parse(InstrumentsChild.instance.gameSuiPianNumer.text) + t) + "";
    haveSuiPianNumber.text = int.Parse(InstrumentsChild.instance.gameSuiPianNumer.text) + "";
    InstrumentsChild.instance.indexChange();
    LocalServer.Instance.SetModel("User", GameCache.user);
    SDKUnityCore.DP_UseCurrency("购买", "蘑菇", t * 2);
    SDKUnityCore.DP_BuyCurrency("蘑菇", t, GameData.item[30010].name, t * 2);
    GameCache.CheckGet(reward, "蘑菇购买");
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    if (eventData.dragging)
    {
      return;
    }
    // Same outside-click rule as the gift dialog, with x between 57 and 472 and y between 243 and
    // 624.
    if (eventData.position.x > 57 && eventData.position.x < 472)
    {
      if (eventData.position.y > 243 && eventData.position.y < 624) { }
      else
      {
        gameObject.SetActive(false);
      }
    }
    else
    {
      gameObject.SetActive(false);
    }
  }
}
