/*
 * Drives the inbox panel. open shows the user's profile and, through TimeTick, leads to fetching
 * friend messages; buildRows turns the reply into pooled rows for friend requests, gift claims and
 * PK messages. Each row kind has its own pool and a dictionary keyed by friend id or message text.
 * Rows call back into disGrid and canlingqu to remove themselves. clear, open and close return
 * every row to its pool, and StopAllCoroutines halts a half-finished build so stale rows are not
 * added after a reset.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using String = System.String;
using System.Collections.Generic;

//临时备注：站内信系统
#region ...
public class Messgerpanel : MonoBehaviour
{
    public static Messgerpanel instance;
    [SerializeField]
    private InputField nameText;
    [SerializeField]
    private Text scoreTxt;
    [SerializeField]
    private Image head;
    [SerializeField]
    private InputField myId;
    [SerializeField]
    private Transform listParent;

    private GameObjPool Messgerpool = new GameObjPool();
    private GameObjPool MessgerGiftPool = new GameObjPool();
    private GameObjPool PKPool = new GameObjPool();

    public Dictionary<int, MessgerGird> list = new Dictionary<int, MessgerGird>();

    public Dictionary<int, MessgerGiftGird> giftList = new Dictionary<int, MessgerGiftGird>();

    public Dictionary<string, PKGird> pkList = new Dictionary<string, PKGird>();


    [SerializeField]
    private List<int> day = new List<int>();

    private void Awake() {
        instance = this;
    }

    public void open() {
        clear();
        // Stops a build still running from the previous open; its rows would otherwise land in the
        // just-cleared lists.
        StopAllCoroutines();
        nameText.text = Tool.GetString(GameCache.user.name);
        myId.text = "id:" + GameCache.user.id;
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, GameCache.user.head.ToString());
        scoreTxt.text = GameCache.user.HighScore.ToString();
        gameObject.SetActive(true);
        // GetFriendMessage is handed over as a callback rather than called here.
        TimeTick.instance.SaveToServer(GetFriendMessage);

        LocalServer.Instance.SetModel("User", GameCache.user);
    }

    public void clear() {
        foreach (MessgerGird go in list.Values) {
            Messgerpool.Destory(go.gameObject);
        }
        list.Clear();

        foreach (MessgerGiftGird go in giftList.Values) {
            MessgerGiftPool.Destory(go.gameObject);
        }
        giftList.Clear();

        foreach (PKGird go in pkList.Values) {
            PKPool.Destory(go.gameObject);
        }
        pkList.Clear();
    }

    public void GetFriendMessage() {
        Ex.Post<FriendMessage>(this, Mapping.getFriendMessage, null, applys, null, true);
    }

    private void applys(ResultDTO<FriendMessage> value) {
        StartCoroutine(buildRows(value));
    }

    IEnumerator buildRows(ResultDTO<FriendMessage> value) {
        // One row is built per frame: requests first, then gifts, then messages.
        for (int i = 0; i < value.result.applys.Length; i++) {
            GameObject go = Messgerpool.Create(Resources.Load("UIPrefab/MessgerGird") as GameObject, listParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            MessgerGird ig = go.GetComponent<MessgerGird>();
            ig.data(this, value.result.applys[i]);
            // Keys must be unique, because Dictionary.Add throws on a repeated id and that ends
            // the coroutine.
            list.Add(value.result.applys[i].id, ig);
            yield return 0;
        }

        for (int i = 0; i < value.result.rewards.Length; i++) {
            GameObject go = MessgerGiftPool.Create(Resources.Load("UIPrefab/MessgerGiftGird") as GameObject, listParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            MessgerGiftGird ig = go.GetComponent<MessgerGiftGird>();
            ig.data(this, value.result.rewards[i]);
            giftList.Add(value.result.rewards[i].friendid, ig);
            yield return 0;
        }

        for (int i = 0; i < value.result.messages.Length; i++) {
            GameObject go = PKPool.Create(Resources.Load("UIPrefab/PKGird") as GameObject, listParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            PKGird ig = go.GetComponent<PKGird>();
            ig.data(this, value.result.messages[i]);
            // PK rows are keyed by the message string itself, so two identical messages collide.
            pkList.Add(value.result.messages[i], ig);
            yield return 0;
        }
    }

    //处理好友接受了自己
    public void disGrid(int uid) {
        // A uid of -1 accepts every pending request with one agreeFriend post per key. The list is
        // cleared only after the loop, since removing keys while enumerating would throw.
        if (uid == -1) {
            foreach (int key in list.Keys) {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("uid", key.ToString());
                Ex.Post<object>(this, Mapping.agreeFriend, dic, null);
                Messgerpool.Destory(list[key].gameObject);
            }
            list.Clear();
        } else {
            // A uid that is not in the list throws KeyNotFoundException.
            Messgerpool.Destory(list[uid].gameObject);
            list.Remove(uid);
        }
    }

    //处理领取
    public void canlingqu(int id) {
        // An id of -1 claims every gift. Rows are not removed here but by each row's Back, which
        // calls back in with its friend id.
        if (id == -1) {
            foreach (int key in giftList.Keys) {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("id", key.ToString());

                Ex.Post<RewardDTO>(this, Mapping.getPresent, dic, giftList[key].Back);
            }
        } else {
            MessgerGiftPool.Destory(giftList[id].gameObject);
            giftList.Remove(id);
        }
    }

    public void close() {
        gameObject.SetActive(false);
        clear();
        StopAllCoroutines();
    }

    public void reNameClick() {
        // Blank or whitespace-only input is ignored, but the untrimmed text is what gets saved.
        if (nameText.text.Trim() == string.Empty) {
            return;
        }
        if (GameCache.user.name == nameText.text) {
            return;
        }
        // The cache and local copy are updated at once. The RENAME post has no callback, so a
        // server rejection is not reflected here.
        GameCache.user.name = nameText.text;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("name", nameText.text);
        Ex.Post<object>(this, Mapping.RENAME, dic, null);
        LocalServer.Instance.SetModel("User", GameCache.user);
    }

    private void OnDestroy() {
        instance = null;
    }


}
#endregion
