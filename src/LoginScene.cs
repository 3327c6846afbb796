/*
 * Drives the login scene. Start shows the check object and hides the login object, and laterShow
 * reveals login one second later. RandLogin either creates a new local profile or restores the
 * saved one through LocalServer's PlayerPrefs keys, and fills GameCache in both cases. It then
 * starts the TimeTick clock, reports login events to SDKUnityCore, asks TimeTick to register the
 * user, and loads "run" or "main".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LoginScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside this scene.
    /// </summary>
    public static LoginScene instance;
    public Text testtext;
    [SerializeField]
    public GameObject login;
    [SerializeField]
    private GameObject check;

    private int loginCount;
    private string randId;

    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        loginCount = 0;
        check.SetActive(true);
        login.SetActive(false);
        // Forces portrait orientation through Tool.
        Tool.ReOrientation(this, Tool.PORTRAIT);
    }


    public void laterShow()
    {
        StartCoroutine(laterShowBtn());
    }

    IEnumerator laterShowBtn() {
           yield return new WaitForSeconds(1f);
           login.SetActive(true);
        
    }

    public void RandLogin()
    {
       
        User user = LocalServer.Instance.GetModel<User>("User");
        // GetModel returns null when no "User" key exists, so this branch runs only on first
        // launch.
        if (user == null)
        {
            // "N" format gives the 32 hex digits with no hyphens.
            randId = Guid.NewGuid().ToString("N");
            user = new User();
            // Random.Range with int arguments excludes the maximum, so every index of xing and
            // ming can be picked.
            user.name = Tool.xing[UnityEngine.Random.Range(0, Tool.xing.Length)] + Tool.ming[UnityEngine.Random.Range(0, Tool.ming.Length)];
            // System.Random.Next(1, 3) yields 1 or 2.
            user.head = new System.Random().Next(1, 3);
            user.nextSignTime = DateTime.Now.ToString();
            user.platformid = randId;
            user.role = 101;
            user.wing = 10001;
            user.nextrankTime = DateTime.Now.ToString();
            LocalServer.Instance.SetModel("User", user);

            // These keys are what the else branch reads back on later launches: RoleIDS,
            // Role_<id>, suitWing, Items, Item_<id> and onceBuy_new.
            LocalServer.Instance.SetString("RoleIDS", "101");
            GameCache.roles = new Dictionary<int, Role>();
            GameCache.roles.Add(101, new Role() { roleId = 101, suit = 11001 });
            LocalServer.Instance.SetModel("Role_101", GameCache.roles[101]);

            GameCache.suitWing = new List<int>();
            GameCache.suitWing.Add(10001);
            GameCache.suitWing.Add(11001);
            GameCache.items = new Dictionary<int, UserItem>();
            // Joins the ids with commas and no trailing comma, giving "10001,11001".
            StringBuilder sw = new StringBuilder();
            for (int j = 0; j < GameCache.suitWing.Count; j++)
            {
                sw.Append(GameCache.suitWing[j]);
                if (j < GameCache.suitWing.Count - 1)
                {
                    sw.Append(",");
                }
            }
            LocalServer.Instance.SetString("suitWing", sw.ToString());
            GameCache.items = new Dictionary<int, UserItem>();
            GameCache.items.Add(30004, new UserItem() { id = 30004, itemId = 30004, Count = 0 });
            LocalServer.Instance.SetModel("Item_" + 30004, GameCache.items[30004]);
            GameCache.items.Add(30005, new UserItem() { id = 30005, itemId = 30005, Count = 0 });
            LocalServer.Instance.SetModel("Item_" + 30005, GameCache.items[30005]);
            GameCache.items.Add(30006, new UserItem() { id = 30006, itemId = 30006, Count = 0 });
            LocalServer.Instance.SetModel("Item_" + 30006, GameCache.items[30006]);
            LocalServer.Instance.SetString("Items", "30004,30005,30006");
            GameCache.onceBuy = new List<int>();
            LocalServer.Instance.SetModel("onceBuy_new", GameCache.onceBuy.ToArray());
            GameCache.user = user;
            SDKUnityCore.DP_Create_User();
            SDKUnityCore.DP_Create_Role();
            SDKUnityCore.DP_UpLevel();
        }
        else
        {

            GameCache.roles = new Dictionary<int, Role>();
            // A missing RoleIDS key gives an empty string and one empty piece. Its "Role_" lookup
            // returns null and is skipped.
            string[] rids = LocalServer.Instance.GetString("RoleIDS").Split(',');
            for (int i = 0; i < rids.Length; i++)
            {
                Role role = LocalServer.Instance.GetModel<Role>("Role_" + rids[i]);
                if (role != null)
                {
                    GameCache.roles.Add(role.roleId, role);
                }
            }
            GameCache.suitWing = new List<int>();
            // Expects the comma list written on first launch, where every piece must parse as an
            // int.
            string[] sw = LocalServer.Instance.GetString("suitWing").Split(',');
            for (int j = 0; j < sw.Length; j++)
            {
                GameCache.suitWing.Add(Convert.ToInt32(sw[j]));
            }
            GameCache.items = new Dictionary<int, UserItem>();
            string items = LocalServer.Instance.GetString("Items");
            // With no stored items, the cache stays an empty dictionary.
            if (!items.Equals(string.Empty))
            {
                string[] it = items.Split(',');
                for (int i = 0; i < it.Length; i++)
                {
                    UserItem userItem = LocalServer.Instance.GetModel<UserItem>("Item_" + it[i]);
                    if (userItem != null)
                    {
                        GameCache.items.Add(userItem.itemId, userItem);
                    }
                }
            }
            GameCache.onceBuy = new List<int>();
            // A missing onceBuy_new key decodes to null and is treated as an empty list.
            int[] onceBuy = LocalServer.Instance.GetModel<int[]>("onceBuy_new");
            if (onceBuy == null)
            {
                onceBuy = new int[0];
            }
            for (int i = 0; i < onceBuy.Length; i++)
            {
                GameCache.onceBuy.Add(onceBuy[i]);
            }
        }
        GameCache.user = user;
        // The game clock starts from device time. TimeTick.Init parses the string back with the
        // same culture.
        TimeTick.instance.Init(DateTime.Now.ToString());

        SDKUnityCore.DP_Login_User();
        SDKUnityCore.DP_Login_Role();
        SDKUnityCore.DP_test();
        // With null callbacks, this only registers the user on the server when user.id is still 0.
        TimeTick.instance.SaveToServer(null, null);
        // newguind stays 0 until TimeTick.GuindOver sets it to 1. Until then, enterNew decides
        // between the "run" scene with FightType 5 and "main".
        if (GameCache.user.newguind == 0)
        {
            if (TimeTick.instance.enterNew)
            {
                GameCache.FightType = 5;
                Application.LoadLevel("run");
            }
            else
            {
                Application.LoadLevel("main");
            }
        }
        else
        {
            Application.LoadLevel("main");
        }
    }

    private void LoginCB()
    {
    }
}
