/*
 * Seven-day sign-in panel that cycles through three blocks of reward ids over 21 days. Open
 * decides whether claiming is allowed by comparing the current time with the stored nextSignTime,
 * and builds the seven cells once through Init. Init picks each cell's sign id from the user's
 * stored sign count and marks the days already claimed. SignClickResult grants the reward of the
 * current day's cell, records some reward ids in suitWing, moves nextSignTime to the coming
 * midnight and saves the user.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using System.Text;

public class SignManagerTest : UIChild
{

    public static SignManagerTest instance;
    [SerializeField]
    private GameObject ImageGirdParent;
    public Sprite[] images;
    private DateTime time;
    /// <summary>
    /// Filled by Init in day order, so indexes 0 to 6 are days one to seven.
    /// </summary>
    List<signGirds> list = new List<signGirds>();
    [SerializeField]
    bool canclick = true;
    int signCount;
    Sign sign;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // A count that is a multiple of 7, with today's claim already done, means a full week was
        // just finished, so all seven cells are marked; ShowAreadyReceive would mark none in that
        // case. This code indexes list, so Init must already have filled it.
        if (GameCache.user.signCount % 7 == 0)
        {
            if (System.DateTime.Now < Convert.ToDateTime(GameCache.user.nextSignTime))
            {
                for (int i = 0; i < 7; i++)
                {
                    list[i].alreadyReceive.gameObject.SetActive(true);
                }
            }
        }

    }

    void OnDestroy()
    {
        instance = null;
    }
    public override void Open()
    {
        if (System.DateTime.Now >= Convert.ToDateTime(GameCache.user.nextSignTime))
        {
            canclick = true;
        }
        else
        {
            canclick = false;
        }
        // Open calls Init only while the grid parent is empty, so later opens reuse the built
        // cells without recalculating their ids.
        if (ImageGirdParent.transform.childCount==0)
        {
            Init();
        }
        gameObject.SetActive(true);
    }
    public override void Open(object data)
    {
        gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ClickSign()
    {
        // Checks the time again as well as canclick; if either check fails, ImageShow opens with 7
        // instead.
        if (canclick && System.DateTime.Now >= Convert.ToDateTime(GameCache.user.nextSignTime))
        {
            SignClickResult();
        }
        else
        {
            ImageShow.instance.Open(7);
            return;
        }
    }
    /// <summary>
    /// 根据签到的天数展示ui图片等奖励件
    /// </summary>
    public void Init()
    {
        signCount = GameCache.user.signCount;
        
        for (int i = 0; i < 7; i++)
        {
            if (i < 6)
            {
                // Days one to six use signGird in two rows of three, spaced 137 apart: x values
                // -146, -9 and 128 at y 128, then the same x values at y -50. Day seven uses
                // signGird7 below them at (14, -227).
                GameObject go = Instantiate(Resources.Load("UIPrefab/signGird")) as GameObject;
                go.GetComponent<signGirds>().dayImage.sprite = images[i];
                list.Add(go.GetComponent<signGirds>());
                go.transform.SetParent(ImageGirdParent.transform);
                go.transform.localPosition = new Vector3(-146, 128, 0) + new Vector3(137 * i, 0, 0);
                if (i >= 3 && i < 6)
                {
                    go.transform.localPosition = new Vector3(-146, -50, 0) + new Vector3(137 * (i - 3), 0, 0);
                }
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
            }
            else
            {
                GameObject go = Instantiate(Resources.Load("UIPrefab/signGird7")) as GameObject;
                go.GetComponent<signGirds>().dayImage.sprite = images[i];
                list.Add(go.GetComponent<signGirds>());
                go.transform.SetParent(ImageGirdParent.transform);
                go.transform.localPosition = new Vector3(14, -227, 0);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
            }
            // The block is chosen by signCount % 21: 0–6 gives 70001+i, 7–13 gives 70008+i, and
            // 14–20 gives 70015+i. Example: a count of 9 gives a remainder of 9, so the cells show
            // 70008 to 70014.
            if (GameCache.user.signCount % 21 < 7)
            {
                // At a block boundary with today already claimed, the previous block stays shown
                // because its last day was just taken. A remainder of 0 keeps 70015+i, 7 keeps
                // 70001+i, and 14 keeps 70008+i.
                if (GameCache.user.signCount % 21 == 0)
                {
                    if (System.DateTime.Now < Convert.ToDateTime(GameCache.user.nextSignTime))
                    {
                        list[i].id = 70015 + i;
                        list[i].Open(list[i].id);
                    }
                    else
                    {
                        list[i].id = 70001 + i;
                        list[i].Open(list[i].id);
                    }
                }
                else
                {
                    list[i].id = 70001 + i;
                    list[i].Open(list[i].id);
                }


            }
            else if (GameCache.user.signCount % 21 >= 7 && GameCache.user.signCount % 21 < 14)
            {
                if (GameCache.user.signCount % 21 == 7)
                {
                    if (System.DateTime.Now < Convert.ToDateTime(GameCache.user.nextSignTime))
                    {
                        list[i].id = 70001 + i;
                        list[i].Open(list[i].id);
                    }
                    else
                    {
                        list[i].id = 70008 + i;
                        list[i].Open(list[i].id);
                    }
                }
                else
                {
                    list[i].id = 70008 + i;
                    list[i].Open(list[i].id);
                }

            }
            else if (GameCache.user.signCount % 21 >= 14)
            {
                if (GameCache.user.signCount % 21 == 14)
                {
                    if (System.DateTime.Now < Convert.ToDateTime(GameCache.user.nextSignTime))
                    {
                        list[i].id = 70008 + i;
                        list[i].Open(list[i].id);
                    }
                    else
                    {
                        list[i].id = 70015 + i;
                        list[i].Open(list[i].id);
                    }
                }
                else
                {
                    list[i].id = 70015 + i;
                    list[i].Open(list[i].id);
                }
            }


        }
        // After the ids are set, the seventh cell is swapped when suitWing already holds the
        // listed id: 70007 becomes 70006, and 70014 becomes 70021.
        if (list[6].id == 70007 && GameCache.suitWing.Contains(10002))
        {
            list[6].id = 70006;
            list[6].Open(70006);
        }
        if (list[6].id == 70014 && GameCache.suitWing.Contains(11004))
        {
            list[6].id = 70021;
            list[6].Open(70021);
        }
        ShowAreadyReceive();
    }

    /// <summary>
    /// 显示已经领取了哪几天的签到奖励
    /// </summary>
    private void ShowAreadyReceive()
    {
        // Marks the first signCount % 7 cells; a count of 10 marks three.
        for (int i = 0; i < GameCache.user.signCount % 7; i++)
        {
            list[i].alreadyReceive.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 点击签到领取匹配道具图片
    /// </summary>
    public void SignClickResult()
    {
        // A negative stored count is raised to 0 before it is used as a cell index.
        if (GameCache.user.signCount <= 0)
        {
            GameCache.user.signCount = 0;
        }
        signCount++;
         // Today's cell is the stored count % 7; for example, 10 gives cell 3, the fourth day.
         // That cell's sign id selects the reward.
         GameData.signMap.TryGetValue(list[GameCache.user.signCount % 7].id, out sign);
         RewardDTO dto = new RewardDTO();
        dto.code = sign.reward;
        dto.count = sign.number;
        Role role = new Role();
        role.suit = sign.reward;
        GameCache.AddItem(dto, true, -1);
        GameData.MoneyRefresh();
        GameCache.CheckGet(dto, "签到");
        // Both of these codes add the reward id to suitWing and save the whole list comma-joined,
        // so [10002, 11004] is stored as "10002,11004".
        if (Tool.GetCode(sign.reward) == ItemCode.wudi)
        {
            GameCache.suitWing.Add(sign.reward);
            var builder = new StringBuilder();
            for (int i = 0; i < GameCache.suitWing.Count; i++)
            {
                builder.Append(GameCache.suitWing[i]);
                if (i < GameCache.suitWing.Count - 1)
                {
                    builder.Append(",");
                }
            }
            LocalServer.Instance.SetString("suitWing", builder.ToString());
        }
        else if (Tool.GetCode(sign.reward) == ItemCode.Swing)
        {
            GameCache.suitWing.Add(sign.reward);
            var builder = new StringBuilder();
            for (int i = 0; i < GameCache.suitWing.Count; i++)
            {
                builder.Append(GameCache.suitWing[i]);
                if (i < GameCache.suitWing.Count - 1)
                {
                    builder.Append(",");
                }
            }
            LocalServer.Instance.SetString("suitWing", builder.ToString());
        }
        canclick = false;
        list[GameCache.user.signCount % 7].alreadyReceive.gameObject.SetActive(true);
        list[GameCache.user.signCount % 7].canReceive.gameObject.SetActive(false);
        // The next claim opens at 00:00 of the following local day; for example, after a claim at
        // 15:00 the user waits about nine hours.
        DateTime now = DateTime.Now.AddDays(1);
        DateTime endTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);

        GameCache.user.nextSignTime =endTime.ToString();
        // signCount was increased above, so the stored count goes up by exactly one for each claim.
        GameCache.user.signCount = signCount;
        // Saves the updated user under the key User.
        LocalServer.Instance.SetModel<User>("User", GameCache.user);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        UIRoot.Instance.Close(this.Code);
    }

}
