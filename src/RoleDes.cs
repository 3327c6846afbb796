/*
 * Info popup for an item. Data fills the icon, name, description and a bonus line from either the
 * instrument table or the goods table, and a click outside a fixed screen box hides the popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoleDes : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy so other code can reach the live popup.
    /// </summary>
    public static RoleDes instance;
    [SerializeField]
    Image image;
    [SerializeField]
    Text name;
    [SerializeField]
    Text des;
    [SerializeField]
    Text jifen;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 装备或乐器的信息展示
    /// </summary>
    /// <param name="id"></param>
    public void Data(int id)
    {
        // Every id whose code is not music is looked up in GameData.goods.
        if (Tool.GetCode(id) == ItemCode.music)//如果是乐器
        {
            Instruments ins = GameData.musicMap[id];

            des.text = ins.explain;
            image.sprite = ABLoader.LoadSprite(this, spriteType.Music, id.ToString());
            name.text = ins.name;
            // Type 2 shows the raw value with a seconds label; other types divide the value by 100
            // first, so 1500 shows as 15 in a percent label.
            if (ins.type == 2)
            {
                jifen.text = Tool.GetString("飞行加成{0}S", ins.zynumber);
            }
            else
            {
                jifen.text = Tool.GetString("积分加成{0}%", ins.zynumber / 100);
            }

        }
        else
        {
            Clothesandwing wing = GameData.goods[id];

            des.text = wing.jiesao;
            image.sprite = ABLoader.LoadSprite(this, spriteType.Item, id.ToString());
            name.text = wing.name;
            if (wing.type == 2)
            {
                jifen.text = Tool.GetString("飞行时间{0}S", wing.number);
            }
            else
            {
                jifen.text = Tool.GetString("积分加成{0}%", wing.number / 100);
            }
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.dragging)
        {
            return;
        }
        // Screen-pixel box x 63–488, y 248–682, bounds excluded. Clicks outside it hide the popup,
        // and clicks that end a drag are ignored.
        if (eventData.position.y > 248 && eventData.position.y < 682 && eventData.position.x > 63 && eventData.position.x < 488)
        {

        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        instance = null;
    }
}
