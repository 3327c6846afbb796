/*
 * Gift-code dialog. Open shows a localized placeholder in the input. Lingqu hands Test to
 * TimeTick.SaveToServer and clears the field, and Test posts the channel and code to getGift.
 * GetReward turns the reply state into an ImageShow message, adding items and saving the user on
 * success. A click outside a fixed screen rectangle hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GiftCode : UIChild, IPointerClickHandler
{
  [SerializeField]
  private InputField inputText;
  void Start()
  {

  }

  void Update()
  {

  }

  public override void Open()
  {
    gameObject.SetActive(true);

    inputText.text = Tool.GetString("输入礼品码", null);

  }

  public override void Open(object data)
  {
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    // Drags are ignored so scrolling or swiping never closes the panel.
    if (eventData.dragging)
    {
      return;
    }
    // Clicks with x strictly between 123 and 497 and y strictly between 478 and 745 keep the
    // panel; any other click hides it. These are screen-pixel bounds.
    if (eventData.position.x < 497 && eventData.position.x > 123)
    {
      if (eventData.position.y < 745 && eventData.position.y > 478) { }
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
  public void Lingqu()
  {
    TimeTick.instance.SaveToServer(Test);
    inputText.text = string.Empty;
  }
  public void Test()
  {
    // Empty text or the untouched placeholder is never sent.
    if (inputText.text.Trim() == string.Empty || inputText.text == Tool.GetString("输入礼品码", null))
    {
      return;
    }
    Dictionary<string, string> data = new Dictionary<string, string>();
    data.Add("channel", GameData.channel);
    data.Add("giftId", inputText.text);
    Ex.Post<RewardDTO[]>(this, Mapping.getGift, data, GetReward);

  }
  public void GetReward(ResultDTO<RewardDTO[]> data)
  {
    switch (data.state)
    {
      // Only state 0 grants items; -1 and -3 share one message, -2 and -4 another, and other
      // states show nothing.
      case 0:
        ImageShow.instance.Open(14);
        for (int i = 0; i < data.result.Length; i++)
        {
          GameCache.AddItem(data.result[i]);
        }
        GameData.MoneyRefresh();
        LocalServer.Instance.SetModel("User", GameCache.user);
        break;
      case -2:
        ImageShow.instance.Open(16);
        break;
      case -1:
        ImageShow.instance.Open(15);
        break;
      case -3:
        ImageShow.instance.Open(15);
        break;
      case -4:
        ImageShow.instance.Open(16);
        break;
      default:
        break;
    }
  }
}
