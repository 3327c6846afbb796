/*
 * One instrument tile: Init on Start fills it from GameData.musicMap by id, and Click opens the
 * detail panel through MusicDes.instance. Init also adds a zero-count 30010 entry to
 * GameCache.items when missing, and other screens index that key directly.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;

public class InstrumentsGird : MonoBehaviour
{
  /// <summary>
  /// Each tile overwrites this in Awake, so it holds the most recently awakened tile.
  /// </summary>
  public static InstrumentsGird instance;
  public GameObject musicParent;
  public int id;
  public Image sprite1;
  public Instruments instruments;
  public Text tallNumber;
  public Text number;
  public Text name1;
  void Awake()
  {
    instance = this;
  }

  void Start()
  {
    Init();
  }
  void Update()
  {
  }
  public void Click()
  {
    musicParent.SetActive(true);
    MusicDes.instance.Data(id);
  }
  /// <summary>
  /// 初始化
  /// </summary>
  public void Init()
  {
    GameData.musicMap.TryGetValue(id, out instruments);
    // An id not in musicMap leaves the tile unchanged.
    if (instruments != null)
    {
      sprite1.sprite = ABLoader.LoadSprite(this, spriteType.Music, instruments.id + "");
      name1.text = Tool.GetString(instruments.name, null);
      tallNumber.text = "/" + instruments.number;
      if (GameCache.items.ContainsKey(30010))
      {
        number.text = GameCache.items[30010].Count + "";
      }
      else
      {
        UserItem ui = new UserItem();
        ui.itemId = 30010;
        ui.Count = 0;
        // Seeds the cache so later GameCache.items[30010] reads find the key.
        GameCache.items.Add(ui.itemId, ui);
        number.text = ui.Count + "";
      }
    }
  }
}
