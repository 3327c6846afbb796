/*
 * Instrument gallery paged six tiles at a time; index is the current page. Start creates one page
 * button per page of GameData.musicMap. indexChange fills the pageimages tiles with ids 75002 +
 * index * 6 + slot and shows the 30010 count against each instrument's required number. It clears
 * the lock material and counters on any id the player owns in GameCache.items. PageChange wraps
 * index at both ends, and Update redraws the two bonus labels every frame from GameCache.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;
using System.Collections.Generic;

public class InstrumentsChild : UIChild
{
  public static InstrumentsChild instance;
  public GameObject buy;
  public UnityEngine.Transform buttonParent;
  private int index = 0;
  public Text gameSuiPianNumer;
  private int btnCount = 0;
  /// <summary>
  /// The id formula uses six slots per page, matching this array's tiles.
  /// </summary>
  public UnityEngine.UI.Image[] pageimages;
  private List<Button> btnlist = new List<Button>();
  private List<UserItem> instrumentes = new List<UserItem>();
  public Text runText;
  public Text jifenText;
  public Instruments instruments;
  private float pointRate;
  private float startTime;
  [SerializeField]
  private Material musicMat;
  void Awake()
  {
    instance = this;
  }
  void Start()
  {
    // The page count is the ceiling of Count / 6, e.g. 13 instruments give 3 pages and 12 give 2.
    if (GameData.musicMap.Count % 6 == 0)
    {
      btnCount = GameData.musicMap.Count / 6;
    }
    else
    {
      btnCount = GameData.musicMap.Count / 6 + 1;
    }
    for (int i = 0; i < btnCount; i++)
    {
      GameObject pageBtn = Instantiate(Resources.Load("UIPrefab/MusicSelectBtn")) as GameObject;
      pageBtn.transform.SetParent(buttonParent);
      pageBtn.transform.localPosition = Vector3.zero;
      pageBtn.transform.localScale = Vector3.one;
      btnlist.Add(pageBtn.GetComponent<Button>());
    }
    // Only the current page's button becomes interactable.
    indexChange();
  }
  /// <summary>
  ///音乐 红遮罩去掉
  /// </summary>
  private void HaveMusic()
  {
    // Resets every tile to the locked look. indexChange then clears it for owned ids, so this must
    // run before those loops.
    for (int i = 0; i < pageimages.Length; i++)
    {
      InstrumentsGird ig = pageimages[i].GetComponent<InstrumentsGird>();
      ig.sprite1.material = musicMat;
      ig.tallNumber.gameObject.SetActive(true);
      ig.number.gameObject.SetActive(true);
    }
  }
  void OnDestroy()
  {
    instance = null;
  }
  void Update()
  {
    int jifen = 0;
    int run = 0;
    // jifen and run are filled by ref and shown as a percent and as seconds.
    GameCache.RefreshInstrumentsChild(ref jifen, ref run);
    pointRate = jifen;
    startTime = run;
    jifenText.text = pointRate + "%";
    runText.text = startTime + "S";
  }

  public override void Open()
  {
    if (!GameCache.items.ContainsKey(30010))
    {
      // A missing item 30010 shows as 0.
      gameSuiPianNumer.text = 0 + "";
    }
    else
    {
      gameSuiPianNumer.text = GameCache.items[30010].Count + "";
    }

    gameObject.SetActive(true);
    indexChange();
  }

  public override void Open(object data)
  {
    gameObject.SetActive(true);
  }
  //根据index切换按钮状态
  private void btnChange()
  {
    //按钮状态改变
    for (int i = 0; i < btnlist.Count; i++)
    {
      if (i == index)
      {
        btnlist[i].interactable = true;
      }
      else
      {
        btnlist[i].interactable = false;
      }
    }
  }
  /// <summary>
  /// index变光换内容  武器
  /// </summary>
  public void indexChange()
  {
    btnChange();
    HaveMusic();
    // A multiple of 6 means every page is full, so no tile is hidden.
    if (GameData.musicMap.Count % 6 == 0)
    {
      InstrumentsGird ig;
      for (int i = 0; i < pageimages.Length; i++)
      {
        ig = pageimages[i].GetComponent<InstrumentsGird>();
        // Example: page 1, slot 2 gives 75002 + 6 + 2 = 75010. Each id in range must be a musicMap
        // key, since instruments.name is read next.
        ig.id = 75002 + index * 6 + i;
        GameData.musicMap.TryGetValue(ig.id, out instruments);
        ig.name1.text = Tool.GetString(instruments.name, null);
        ig.sprite1.sprite = ABLoader.LoadSprite(this, spriteType.Music, ig.id + "");
        if (!GameCache.items.ContainsKey(30010))
        {
          ig.number.text = 0 + "";
        }
        else
        {
          // Every tile shows the same shared 30010 count from gameSuiPianNumer.
          ig.number.text = gameSuiPianNumer.text;
        }
        ig.tallNumber.text = "/" + instruments.number;
        // An instrument is owned when some cached item's itemId equals its id.
        foreach (int j in GameCache.items.Keys)
        {
          if (ig.id == GameCache.items[j].itemId)
          {
            ig.sprite1.material = null;
            ig.tallNumber.gameObject.SetActive(false);
            ig.number.gameObject.SetActive(false);

          }
        }
      }
    }
    else
    {
      btnCount = GameData.musicMap.Count / 6 + 1;
      // lastPageCount is the number of tiles on the last page. For example, 13 instruments leave 1.
      int lastPageCount = GameData.musicMap.Count % 6;
      // Every page except the last is full.
      if (index < btnCount - 1)
      {
        InstrumentsGird ig;
        for (int j = 0; j < pageimages.Length; j++)
        {
          ig = pageimages[j].GetComponent<InstrumentsGird>();

          ig.id = 75002 + index * 6 + j;
          // Re-shows tiles that a visit to the last page hid.
          pageimages[j].gameObject.SetActive(true);
          GameData.musicMap.TryGetValue(ig.id, out instruments);
          ig.sprite1.sprite = ABLoader.LoadSprite(this, spriteType.Music, ig.id + "");
          ig.name1.text = Tool.GetString(instruments.name, null);
          if (!GameCache.items.ContainsKey(30010))
          {
            ig.number.text = 0 + "";
          }
          else
          {
            ig.number.text = gameSuiPianNumer.text;
          }
          ig.tallNumber.text = "/" + instruments.number;
          foreach (int k in GameCache.items.Keys)
          {
            if (ig.id == GameCache.items[k].itemId)
            {
              ig.sprite1.material = null;
              ig.tallNumber.gameObject.SetActive(false);
              ig.number.gameObject.SetActive(false);
            }
          }
        }
      }
      else
      {
        // On the last page, slots from lastPageCount on are hidden; e.g. with 13 instruments, page
        // 2 shows only 75014.
        for (int j = lastPageCount; j < pageimages.Length; j++)
        {
          pageimages[j].gameObject.SetActive(false);
        }
        InstrumentsGird ig;
        for (int j = 0; j < lastPageCount; j++)
        {
          ig = pageimages[j].GetComponent<InstrumentsGird>();

          ig.id = 75002 + index * 6 + j;
          GameData.musicMap.TryGetValue(ig.id, out instruments);
          ig.sprite1.sprite = ABLoader.LoadSprite(this, spriteType.Music, ig.id + "");
          ig.name1.text = Tool.GetString(instruments.name, null);
          if (!GameCache.items.ContainsKey(30010))
          {
            ig.number.text = 0 + "";
          }
          else
          {
            ig.number.text = gameSuiPianNumer.text;
          }
          ig.tallNumber.text = "/" + instruments.number;
          foreach (int k in GameCache.items.Keys)
          {
            if (ig.id == GameCache.items[k].itemId)
            {
              ig.sprite1.material = null;
              ig.tallNumber.gameObject.SetActive(false);
              ig.number.gameObject.SetActive(false);
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// 翻页 
  /// </summary>
  /// <param name="right">左右</param>
  public void PageChange(bool right)
  {
    // Wraps around, e.g. with btnCount 3, moving right from index 2 gives 0 and moving left from 0
    // gives 2.
    if (right)
    {
      if (index == btnCount - 1)
      {
        index = 0;
      }
      else
      {
        index++;
      }
    }
    else
    {
      if (index == 0)
      {
        index = btnCount - 1;
      }
      else
      {
        index--;
      }
    }
    indexChange();
  }
  //向左切换按钮
  public void LeftClick()
  {
    PageChange(false);
  }
  //向右切换按钮
  public void RightClick()
  {
    PageChange(true);
  }
  /// <summary>
  /// 返回
  /// </summary>
  public void BackClick()
  {
    UIRoot.Instance.Close(Code);
  }
  /// <summary>
  /// 打开购买
  /// </summary>
  public void OpenBuy()
  {
    // Activating buy first runs its Awake, which sets InstrumentsBuyGird.instance before the lines
    // below use it. Item 30010 must be in GameCache.items.
    buy.SetActive(true);
    InstrumentsBuyGird.instance.buySuiPianNumer.text = 1 + "";
    InstrumentsBuyGird.instance.t = 1;
    InstrumentsBuyGird.instance.buySuiPianPrice.text = 2 + "";
    InstrumentsBuyGird.instance.haveSuiPianNumber.text = GameCache.items[30010].Count + "";
  }



}
