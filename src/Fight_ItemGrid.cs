/*
 * Fills one shop row from a Shop record. Icon, name and description are looked up by objId, and
 * the price comes from the record. The owned count comes from GameCache.items and is shown as X0
 * when the item is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_ItemGrid : MonoBehaviour
{

    [SerializeField]
    private Text name;
    [SerializeField]
    private Text instroduce;
    [SerializeField]
    private Text own;
    [SerializeField]
    private Text price;
    [SerializeField]
    private Image icon;

    /// <summary>
    /// Holds the shop entry id, which is separate from objId; objId keys the item data and the
    /// sprites.
    /// </summary>
    private int id;

    public void Open(Shop item)
    {
        id = item.id;
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, item.objId.ToString());
        name.text = GameData.item[item.objId].name;
        instroduce.text = GameData.item[item.objId].description;
        price.text = item.price.ToString();
        if (GameCache.items.ContainsKey(item.objId))
        {
            own.text = "X" + GameCache.items[item.objId].Count;
            
        }
        else
        {
            own.text = "X0";
        }
        
    }

}
