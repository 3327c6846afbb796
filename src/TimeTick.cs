/*
 * TimeTick is a persistent object that survives scene loads. It keeps a static game clock advanced
 * one second per timer tick and forwards exceptions and the Android back key to SDKUnityCore.
 * SaveToServer registers the user once, and the payment flow runs from PayOrder through the
 * billing SDK to PayOver, which grants goods, saves the user and reports the price. LocalServer,
 * in the same file, wraps PlayerPrefs with typed getters and JSON-encoded models, and supplies the
 * random keys that User and UserItem mask values with.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TimeTick : MonoBehaviour
{
    public Font china;
    public Font Indonesia;

    /// <summary>
    /// Read by LoginScene to choose the "run" scene for players whose newguind is still 0.
    /// </summary>
    public bool enterNew = true;
    public int hard = -1;
    public int sence = -1;
    public int roadid = -1;

    /// <summary>
    /// 配置计时 1 / 秒
    /// </summary>
    private System.Timers.Timer tick = new System.Timers.Timer(1000);

    private string app_name = "凯蒂猫跑跑乐";
    /// <summary>
    /// Maps order id to the shop dataId. PayOrder fills it and PayOver reads it.
    /// </summary>
    private Dictionary<string, int> OderMaps = new Dictionary<string, int>();

    /// <summary>
    /// When set, Init adds 100000 to both Note and Candy and saves the user.
    /// </summary>
    public bool addmoney;
    public bool checkCreate;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        // Only LogType.Exception messages go to DP_Crash, with the stack trace appended.
        Application.logMessageReceived += Application_logMessageReceived;
        tick.Elapsed += tick_Elapsed;
    }

    void OnDestroy()
    {
        tick.Stop();
    }

    void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            SDKUnityCore.DP_Crash(condition + " " + stackTrace);
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // On Android the back key does nothing unless GameCache.SDK is true.
                if (!GameCache.SDK)
                {
                    return;
                }
                SDKUnityCore.exitSDK();
            }
        }
    }

    public void U()
    {
        SDKUnityCore.exitSDK();
    }

    public static TimeTick instance;
    private static DateTime gameTime;
    public static DateTime GameTime
    {
        get
        {
            return gameTime;
        }
    }

    public void Init(string time)
    {
        // Parses with the current culture, which matches LoginScene's DateTime.Now.ToString()
        // input. MissionManager.instance must exist before this runs.
        gameTime = Convert.ToDateTime(time);
        tick.Start();
        MissionManager.instance.Init();
        if (addmoney)
        {
            GameCache.user.Note += 100000;
            GameCache.user.Candy += 100000;
            LocalServer.Instance.SetModel("User", GameCache.user);
        }
    }

    void tick_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Started at 12:00:00, the clock reads 12:01:30 after 90 ticks.
        gameTime = GameTime.AddSeconds(1d);
    }

    private bool Tick;
    private CallBack cb;
    private CallBack fallback;
    private bool saving;

    private CallBack PayCB;
    public bool checkPack = true;
    private int priceNew;

    private void RefreshTimeCB(ResultDTO<string> data)
    {
        // Only state 0 replaces the clock with the server's time; other states leave it unchanged.
        switch (data.state)
        {
            case 0:
                gameTime = Convert.ToDateTime(data.result);
                break;
        }
    }

    private void error(string s)
    {

    }

    public void GuindOver()
    {
        // Marks newguind done and persists it. It then either darkens the running Fight_Guind or
        // loads "main".
        GameCache.user.newguind = 1;
        LocalServer.Instance.SetModel("User", GameCache.user);
        GameCache.FightType = 1;
        if (Fight_Guind.instance)
        {
            Fight_Guind.instance.SetDark();
        }
        else
        {
            Application.LoadLevel("main");
        }
    }

    public void SaveToServer(CallBack callback, CallBack fallback = null)
    {
        // There are four outcomes. With no user the fallback runs. With a non-zero id the user is
        // already registered, so the callback runs at once. While a request is in flight the
        // fallback runs. Otherwise one LOGIN request is sent.
        if (GameCache.user == null)
        {
            if (fallback != null)
            {
                fallback();
            }
            return;
        }
        if (GameCache.user.id != 0)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        if (saving)
        {
            if (fallback != null)
            {
                fallback();
            }
            return;
        }
        // saving is cleared only in saveCB or saveErrorCB. The callbacks are kept in fields for
        // those handlers.
        saving = true;
        cb = callback;
        this.fallback = fallback;
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("head", GameCache.user.head.ToString());
        post.Add("name", GameCache.user.name.ToString());
        post.Add("highScore", GameCache.user.HighScore.ToString());
        this.Post<int>(Mapping.LOGIN, post, saveCB, saveErrorCB);
    }
    private void saveCB(ResultDTO<int> data)
    {
        saving = false;
        if (data.state == 0)
        {
            // Storing the returned id makes later calls take the immediate-callback path.
            GameCache.user.id = data.result;
            LocalServer.Instance.SetModel("User", GameCache.user);
            if (cb != null)
            {
                cb();
            }
        }
        else
        {
            if (fallback != null)
            {
                fallback();
            }
        }
    }
    private void saveErrorCB(string s)
    {
        saving = false;
        if (fallback != null)
        {
            fallback();
        }
    }

    void OnApplicationQuit()
    {
        SDKUnityCore.DP_Out_Role();
        SDKUnityCore.DP_Out_User();
    }

    public void DEBUG(object value, bool Error = false)
    {
        
    }

    public void LoadAllModel()
    {
        // Only asks ABLoader for each goods model by its home resource path. The returned objects
        // are not kept or instantiated.
        foreach (Clothesandwing goods in GameData.goods.Values)
        {
            ABLoader.LoadModel(this, Tool.getHomeResoucePath(goods.pic));
        }
    }
    IEnumerator laterLoadModel()
    {
        yield return new WaitForSeconds(1f);
        LoadAllModel();
    }

    /// <summary>
    /// Keeps the order's id in OderMaps for PayOver and hands the order to the billing SDK, which
    /// answers later: PayOver once it is paid.
    /// </summary>
    public void PayOrder(int price, int dataId, string product_name, CallBack cb)
    {
        this.priceNew = price;
        PayCB = cb;
        // The time parts and dataId are added as ints, then the random number is appended as text.
        // At 10:20:30 with dataId 20201 and random 4321, that gives "20261" + "4321" =
        // "202614321".
        string orderID = DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + dataId + UnityEngine.Random.Range(1000, 9999).ToString();
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("app_name", "paopaole");
        post.Add("app_version_name", "v2.1.9");
        post.Add("app_version_code", "36");
        post.Add("app_user_id", GameCache.user.id.ToString());
        post.Add("app_pay_id", orderID);
        post.Add("amount", price.ToString());
        post.Add("product_name", product_name);
        try
        {
            // The mapping is stored before the SDK call. If pay throws, an info panel opens and
            // the entry remains.
            OderMaps[orderID] = dataId;
            SDKUnityCore.pay(JsonProcess.encode(post));
        }
        catch (Exception e)
        {
            UIRoot.Instance.Open((int)UIType.InfoPanel, "您当前的网系不支持支付，请更换网系.具体联系客服！");
        }
    }


    /// <summary>
    /// Reports the payment and runs PayCB even when order_id is unknown. In that case nothing is
    /// granted and the reported price is 0.
    /// </summary>
    public void PayOver(string paytype,string order_id)
    {
        int payPrice = 0;

        try
        {
            if (OderMaps.ContainsKey(order_id))
            {
                int id = OderMaps[order_id];
                // 20201 grants 8 Candy, 5000 Note and a 30001 onceBuy mark. 20202 sets doubleGold.
                // Ids 20001–20010 use GameData.pay, and 20101–20109 use GameData.sp.
                if (id == 20201)
                {
                    GameCache.user.Candy += 8;
                    GameCache.user.Note += 5000;
                    GameCache.user.payCount += GameData.shop[20201].price;
                    payPrice = GameData.shop[20201].price;
                    GameCache.onceBuy.Add(30001);
                    LocalServer.Instance.SetModel("onceBuy_new", GameCache.onceBuy.ToArray());
                }
                else if (id == 20202)
                {
                    GameCache.user.doubleGold = 1;
                    GameCache.user.payCount += GameData.shop[20202].price;
                    payPrice = GameData.shop[20202].price;
                }
                else if (id > 20000 && id <= 20010)
                {
                    Pay p = GameData.pay[id];
                    GameCache.user.payCount += p.price;
                    RewardDTO dto = new RewardDTO();
                    // Pay type 1 grants item 30007; any other type grants 30008.
                    if (p.type == 1)
                    {
                        dto.code = 30007;
                    }
                    else
                    {
                        dto.code = 30008;
                    }
                    dto.count = p.count;
                    GameCache.AddItem(dto, false, -1);
                    GameCache.CheckGet(dto, "充值");
                    payPrice = p.price;
                }
                else if (id > 20100 && id < 20110)
                {
                    Tejia tj = GameData.sp[id];
                    GameCache.user.payCount += tj.xianjia;
                    payPrice = tj.xianjia;
                    RewardDTO dto = new RewardDTO();
                    for (int i = 0; i < tj.Jianglis.Length; i++)
                    {
                        dto.code = tj.Jianglis[i];
                        dto.count = tj.Numbers[i];
                        GameCache.AddItem(dto, true, -1);
                        GameCache.CheckGet(dto, "特价礼包");
                    }
                    // Every special pack except 20104 is recorded in onceBuy and saved.
                    if (tj.id != 20104)
                    {
                        GameCache.onceBuy.Add(tj.id);
                        LocalServer.Instance.SetModel("onceBuy_new", GameCache.onceBuy.ToArray());
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        LocalServer.Instance.SetModel("User", GameCache.user);

        // paytype selects the label passed to DP_Pay. Unknown codes use the same label as "207".
        switch (paytype)
        {
            case "207":
                SDKUnityCore.DP_Pay("支付宝钱包支付", payPrice);
                break;
            case "208":
                SDKUnityCore.DP_Pay("微信支付（插件式）", payPrice);
                break;
            case "209":
                SDKUnityCore.DP_Pay("微信支付", payPrice);
                break;
            case "800":
                SDKUnityCore.DP_Pay("银行卡支付", payPrice);
                break;
            default:
                SDKUnityCore.DP_Pay("支付宝钱包支付", payPrice);
                break;
        }

        if (PayCB != null)
        {
            PayCB();
        }
    }
    public void PayLose()
    {
        // Reports the price of the most recent PayOrder call.
        SDKUnityCore.DP_PayLose(priceNew, "SDK支付", "取消下单");
    }
}


/// <summary>
/// Thin PlayerPrefs wrapper. Instance is set in Awake.
/// </summary>
public class LocalServer : MonoBehaviour
{
    public static LocalServer Instance;


    void Awake()
    {
        Instance = this;
    }

    static System.Random random = new System.Random();

    /// <summary>
    /// Next(0, 100) excludes 100, so keys run 0 to 99.
    /// </summary>
    public static int randomKEY()
    {
        return random.Next(0, 100);
    }


    /// <summary>
    /// A missing key returns -1, which reads the same as a stored -1. GetFloat behaves the same
    /// way.
    /// </summary>
    public int GetInt(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return -1;
        }
        return PlayerPrefs.GetInt(name);
    }
    public void SetInt(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }
    public float GetFloat(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return -1;
        }
        return PlayerPrefs.GetFloat(name);
    }
    public void SetFloat(string name, float value)
    {
        PlayerPrefs.SetFloat(name, value);
    }
    public string GetString(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return string.Empty;
        }
        return PlayerPrefs.GetString(name);
    }
    public void SetString(string name, string value)
    {
        PlayerPrefs.SetString(name, value);
    }
    /// <summary>
    /// A missing key gives default(T), which is null for classes and arrays. LoginScene relies on
    /// this.
    /// </summary>
    public T GetModel<T>(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return default(T);
        }
        return JsonProcess.decode<T>(PlayerPrefs.GetString(name));
    }
    public void SetModel<T>(string name, T value)
    {
        PlayerPrefs.SetString(name, JsonProcess.encode(value));
    }

    public bool HasKey(string name)
    {
        return PlayerPrefs.HasKey(name);
    }
}
