/*
 * Grid cell for a good or an instrument. set and musicSet fill the icon and name from GameData and
 * store the code and click callback, and IcoClick forwards the code and world position to that
 * callback. Click opens role detail. Buy checks role ownership and the balance in the good's
 * currency, then records the code in GameCache.suitWing and saves that list. It charges the user
 * and checks the coat and wing tasks. BuyBack handles a boolean purchase reply and can also grant
 * a role.
 */
using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;

public class ItemGrid : MonoBehaviour
{
  [SerializeField]
  Image ico;
  [SerializeField]
  Text nameTxt;
  [SerializeField]
  Image drawing;
  public int code;
  /// <summary>
  /// Stored by set or musicSet; IcoClick invokes it, so one of them must run first.
  /// </summary>
  GridClick call;
  public Material musicMat;
  [SerializeField]
  Image music1;
  public void set(int index, int code, GridClick call)
  {
    Clothesandwing goods = GameData.goods[code];
    ico.sprite = ABLoader.LoadSprite(this, spriteType.Item, code.ToString());
    nameTxt.text = Tool.GetString(goods.name, null);

    this.call = call;
    this.code = code;
  }

  public void musicSet(int index, int code, GridClick call)
  {
    Instruments instruments = GameData.musicMap[code];
    ico.sprite = ABLoader.LoadSprite(this, spriteType.Music, code.ToString());
    nameTxt.text = Tool.GetString(instruments.name, null);
    // Starts locked with musicMat; owning an item whose itemId equals the instrument id removes
    // the material.
    music1.material = musicMat;
    this.call = call;
    this.code = code;
    foreach (int j in GameCache.items.Keys)
    {
      if (instruments.id == GameCache.items[j].itemId)
      {

        music1.material = null;
      }
    }
  }

  /// <summary>
  /// 点击图片
  /// </summary>
  public void Click()
  {

    PlayerChild.instance.roleGameObject.SetActive(true);
    RoleDes.instance.Data(code);
  }
  /// <summary>
  /// 点击按钮
  /// </summary>
  public void IcoClick()
  {
    call(code, transform.position);
  }

  public void draw(bool value)
  {
    // Writes the equip label on BuyGrid.instance, not on this cell.
    if (value)
    {
      BuyGrid.instance.have.text = Tool.GetString("已装备", null);

    }
    else
    {
      BuyGrid.instance.have.text = Tool.GetString("装备", null);
    }
  }
  /// <summary>
  /// 购买
  /// </summary>
  public void Buy()
  {
    // A good tied to a role can only be bought once that role is in GameCache.roles; roleId -1
    // skips this check.
    if (!GameCache.roles.ContainsKey(GameData.goods[code].roleId) && GameData.goods[code].roleId != -1)
    {
      return;
    }
    Clothesandwing goods = GameData.goods[code];
    // priceType 1 is paid in Note and any other value in Candy, each with its own not-enough
    // message.
    if (goods.priceType == 1)
    {
      if (GameCache.user.Note < GameData.goods[code].price)
      {
        ImageShow.instance.Open(1);
        return;
      }
    }
    else
    {
      if (GameCache.user.Candy < GameData.goods[code].price)
      {
        ImageShow.instance.Open(9);
        return;
      }
    }
    GameCache.suitWing.Add(code);
    // Saved as ids joined by commas, e.g. 101 and 205 become "101,205".
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    for (int i = 0; i < GameCache.suitWing.Count; i++)
    {
      sb.Append(GameCache.suitWing[i]);
      if (i < GameCache.suitWing.Count - 1)
      {
        sb.Append(",");
      }
    }
    LocalServer.Instance.SetString("suitWing", sb.ToString());
    if (goods.priceType == 1)
    {
      GameCache.user.UseNote(goods.price);
    }
    else
    {
      GameCache.user.UseCandy(goods.price);
    }
    LocalServer.Instance.SetModel("User", GameCache.user);
    ImageShow.instance.Open(0);
    GameData.MoneyRefresh();
    // Both tasks get 1 on every purchase, whether the good is a coat or a wing.
    MissionManager.instance.CheckTasks(TaskType.OwnCoat, 1);
    MissionManager.instance.CheckTasks(TaskType.OwnWing, 1);
  }
  void BuyBack(ResultDTO<bool> value)
  {


    // A false result shows message 5 and changes nothing.
    if (!value.result)
    {
      ImageShow.instance.Open(5);
      return;
    }
    Clothesandwing goods = GameData.goods[code];
    GameCache.suitWing.Add(code);
    for (int i = 0; i < GameData.player.Count; i++)
    {
      // A Role is created when the good is the clothes of a player entry with the same role id.
      if (goods.roleId == GameData.player[i].id && goods.id == GameData.player[i].clothesId)
      {
        Role role = new Role();
        role.roleId = goods.roleId;
        role.suit = goods.id;
        GameCache.roles.Add(goods.roleId, role);
      }
    }
    if (goods.priceType == 1)
    {
      GameCache.user.UseNote(goods.price);
    }
    else
    {
      GameCache.user.UseCandy(goods.price);
    }
    GameData.MoneyRefresh();
    ImageShow.instance.Open(0);
  }

}
