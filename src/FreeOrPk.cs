/*
 * Drives the popup menu for one selected friend. data(User) stores the friend and fills in the
 * name and head, and every later action reads that stored user, so data must be called first.
 * FreeSet posts a stamina gift and Back handles the reply. Yes posts a delete and removes the
 * friend locally. PK writes fight settings to GameCache and loads the Run scene. Awake sets the
 * static instance and OnDestroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AceLand;

//UI：点击好友后的菜单
public class FreeOrPk : MonoBehaviour, IPointerClickHandler
{
    public static FreeOrPk instance;
    [SerializeField]
    Text name;
    [SerializeField]
    public Image head;
    public User user;
    [SerializeField]
    GameObject de;//是否删除菜单

    [SerializeField]
    public Image free;//领取/发送体力图标
    [SerializeField]
    public Button freeButton;//领取/发送体力

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        de.SetActive(false);
    }

    //显示好友信息
    public void data(User u)
    {
        user = u;
        name.text = Tool.GetString(u.name);
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head.ToString());
    }

    //关闭该界面
    public void Close()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    //赠送体力
    public void FreeSet()
    {
        // The button is hidden before the request is sent, and a reply state other than 0 or -2
        // leaves it hidden.
        free.gameObject.SetActive(true);
        freeButton.gameObject.SetActive(false);
        //发送好友赠送体力
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("uid", user.id.ToString());
        Ex.Post<User[]>(this, Mapping.sendFriend, data, Back, null, true, null);
    }

    //赠送体力服务器反馈
    public void Back(ResultDTO<User[]> data)
    {
        // State 0 opens ImageShow with 10 and counts one SendPresent task. State -2 repeats the
        // icon swap from FreeSet. Any other state changes nothing.
        if (data.state == 0)//赠送体力成功后显示动画
        {
            ImageShow.instance.Open(10);
            MissionManager.instance.CheckTasks(TaskType.SendPresent, 1);
        }
        else if (data.state == -2)
        {
            free.gameObject.SetActive(true);
            freeButton.gameObject.SetActive(false);
        }
    }

    //删除好友
    public void DeleteFriend()
    {
        de.SetActive(true);
    }

    //是否删除好友
    public void Yes()
    {
        //好友删除网络请求,关闭该界面
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("uid", user.id.ToString());
        // No reply callback is given, so the cache and rank-list removal below runs without
        // waiting for the server.
        Ex.Post<User[]>(this, Mapping.deleteFriend, data, null, null, false, null);

        gameObject.SetActive(false);
        de.SetActive(false);
        GameCache.friends.Remove(user.id);
        FriendsRankChild.instance.deleteFriend(user.id);
    }

    //关闭删除好友菜单界面
    public void No()
    {
        de.SetActive(false);
    }

    //响应点击好友菜单，控制菜单关闭打开
    public void OnPointerClick(PointerEventData eventData)
    {
        // Drag gestures end here, so a drag never closes the menu.
        if (eventData.dragging)
        {
            return;
        }
        // Only clicks outside the box x 64–493, y 215–619 close the menu and reopen the friend
        // list. For example, a click at (30, 400) closes it, while one at (100, 300) does not.
        if (!(eventData.position.x < 493f && eventData.position.x > 64f && eventData.position.y < 619f && eventData.position.y > 215f))
        {
            gameObject.SetActive(false);
            FriendsRankChild.instance.friendOpen();
        }
    }

    //PK挑战好友
    public void PK()
    {
        // These GameCache values are set before LoadLevel so they are already in place when the
        // Run scene loads.
        GameCache.FightType = 2;
        GameCache.Fight_Friend = user;
        GameCache.Fight_Friend.name = user.name;
        GameCache.Fight_Friend.head = user.head;
        GameCache.Fight_Friend.HighScore = user.HighScore;
        MissionManager.instance.CheckTasks(TaskType.FriendPVP, 1);
        Application.LoadLevel("Run");
    }
}
