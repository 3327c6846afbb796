/*
 * Runs the startup screen. On the first pass in a process, it copies the packaged file list and
 * files into the writable bundle folder whenever the stored app version differs from the running
 * one. It then loads every table bundle into GameData and preloads sounds, scene models, textures
 * and sprites while filling the progress bar. Start sets the per-platform paths in shared fields
 * that the coroutines read, and each coroutine hands on by starting the next one rather than by
 * returning a value. At the end, CheckOver shows the login view and creates a DownLoad object that
 * checks the remote file list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;
using System.IO;
using AssetBundles;
using Sdk;
using MiniJSON;

public class CheckScene : MonoBehaviour
{
    [SerializeField]
    private AudioSource audio;
    [SerializeField]
    private Text infoText;

    [SerializeField]
    private Image processBar;

    [SerializeField]
    private Animator attop;

    [SerializeField]
    private GameObject login;

    [SerializeField]
    private GameObject check;

    /// <summary>
    /// Current request, reused by one coroutine step at a time; Update mirrors its progress onto
    /// the bar while loadrpros is true.
    /// </summary>
    private WWW loader;

    private string version = "0.0.0";
    private string server_version = string.Empty;
    private List<VersionData> nowFiles;
    private VersionData[] steamfiles;
    /// <summary>
    /// Holds the text asset from the latest LoadXml call, so Load parses each table before calling
    /// LoadXml again.
    /// </summary>
    private TextAsset datatext;

    /// <summary>
    /// While true, Update drives the bar from loader.progress; the copy loops and Load set it false
    /// so their own fill values are not overwritten.
    /// </summary>
    private bool loadrpros = true;
    private string error = string.Empty;
    private string path = string.Empty;
    private string platform = string.Empty;
    private string steamfilepath = string.Empty;
    private string steamversion = string.Empty;
    /// <summary>
    /// Static, so it keeps its value across scene reloads: only the first checkStream in a process
    /// runs the copy and load sequence, and later ones go straight to CheckOver.
    /// </summary>
    static bool FightLogin = true;

    void Start()
    {
        processBar.fillAmount = 0;

        Application.targetFrameRate = 45;
        // A missing preference defaults to 1, so a fresh install starts with music on; any stored
        // value other than 1 means off.
        if (!PlayerPrefs.HasKey("MusicOn"))
        {
            PlayerPrefs.SetInt("MusicOn", 1);
        }

        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            GameCache.MusicOn = true;
        }
        else
        {
            GameCache.MusicOn = false;
        }
        if (!PlayerPrefs.HasKey("FXOn"))
        {
            PlayerPrefs.SetInt("FXOn", 1);
        }

        if (PlayerPrefs.GetInt("FXOn") == 1)
        {
            GameCache.FXOn = true;
        }
        else
        {
            GameCache.FXOn = false;
        }

        // -1 keeps the screen awake during loading; CheckOver sets it back to -2, the system
        // setting.
        UnityEngine.Screen.sleepTimeout = -1;
        // On Android, packaged files are read through a jar: URL into the app package, and on iOS
        // through a file URL to streaming assets; every other platform uses the project's Export
        // folder as the bundle root and a differently named version file.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                platform = "http://203.0.113.10/kitty/GameAssetBundle/Android/";
                path = Application.persistentDataPath + "/VersionList.txt";
                ABLoader.path = Application.persistentDataPath + "/";
                steamfilepath = "jar:file:///" + Application.dataPath + "!/assets/";
                break;
            case RuntimePlatform.IPhonePlayer:
                platform = "http://203.0.113.10/kitty/GameAssetBundle/IOS/";
                path = Application.persistentDataPath + "/VersionList.txt";
                ABLoader.path = Application.persistentDataPath + "/";
                steamfilepath = "file://" + Application.streamingAssetsPath + "/";
                break;
            default:
                platform = Application.dataPath.Replace("Assets", "Export/GameAssetBundle/Android/");
                path = Application.persistentDataPath + "/version.txt";
                ABLoader.path = Application.dataPath.Replace("Assets", "Export/GameAssetBundle/Android/");
                steamfilepath = Application.dataPath + "/StreamingAssets/";
                ABLoader.ExportPath = Application.dataPath + "/pack/";
                break;

        }
        // Started only after the switch, because the coroutines read platform, path and
        // steamfilepath.
        StartCoroutine(checkStream());

        #region 流量统计
        // Runs once per install, because the firstStart key is written right after the SDK call.
        if (!PlayerPrefs.HasKey("firstStart"))
        {
            SDKUnityCore.DP_AC();
            PlayerPrefs.SetInt("firstStart", 0);
        }
        #endregion
    }

    void Update()
    {
        if (loadrpros && loader != null)
        {
            processBar.fillAmount = loader.progress;
        }
    }

    /// <summary>
    /// Results -1 and 0 both show login and hide the check panel; result 1 only writes
    /// server_version to the local version file.
    /// </summary>
    void over(int result, string error)
    {
        switch (result)
        {
            case -1://出错
                login.SetActive(true);
                check.SetActive(false);
                break;
            case 0://最新
                login.SetActive(true);
                check.SetActive(false);
                break;
            case 1://更新完成
                FileUtils.CreateFile(server_version, path);
                break;
        }
    }
    IEnumerator checkStream()
    {
        // The flag is cleared before anything loads, so any later call skips the whole sequence,
        // even if this run stops partway.
        if (FightLogin)
        {
            FightLogin = false;
        }
        else
        {
            CheckOver();
            yield break;
        }
       
        // Packaged files are copied when app_version is missing (first install) or differs from
        // Application.version (app updated); otherwise the bundles already in the data folder are
        // used as they are.
        if (PlayerPrefs.HasKey("app_version"))
        {
            if (PlayerPrefs.GetString("app_version").Equals(Application.version))
            {
                StartCoroutine(downNowVersion());
            }
            else
            {
                //更新StreamingAssets资源
                StartCoroutine(readStreamtxt());
            }
        }
        else
        {
            //更新StreamingAssets资源
            StartCoroutine(readStreamtxt());
        }

        yield return 0;
    }

    IEnumerator readStreamtxt()
    {
        // The packaged list is a JSON array of VersionData; if it cannot be read, the copy is
        // skipped and loading uses whatever is already in the data folder.
        loader = new WWW(steamfilepath + "VersionList.txt");
        yield return loader;
        if (loader.error != null)
        {
            StartCoroutine(downNowVersion());
            yield break;
        }
        string steamJson = System.Text.Encoding.UTF8.GetString(loader.bytes);
        steamfiles = JsonProcess.decode<VersionData[]>(steamJson);
        loadrpros = false;
        // Files are fetched one at a time, each waiting on the same loader field.
        for (int i = 0; i < steamfiles.Length; i++)
        {
            loader = new WWW(steamfilepath + steamfiles[i].name);
            yield return loader;
            if (loader.error != null)
            {
                // After a failed file, the remaining files are not copied and app_version is not
                // stored, so the next launch tries the copy again.
                loadrpros = true;
                StartCoroutine(downNowVersion());
                yield break;
            }
            // With 120 files, i = 30 gives 0.25; the bar reaches only (n-1)/n inside the loop, and
            // the counter text likewise starts at 0.
            processBar.fillAmount = (float)i / steamfiles.Length;

            infoText.text = Tool.GetString("本地资源加载中：（{0}/{1})", new object[] { i, steamfiles.Length });
            FileUtils.CreateFile(loader.bytes, ABLoader.path + steamfiles[i].name);
            yield return 0;
            // Because the check starts at i = 0, garbage collection runs on the first file and
            // then every 30th, keeping copied byte arrays from piling up.
            if (i % 30 == 0)
            {
                System.GC.Collect();
            }
        }
        // The list and app_version are written only after every file is copied, which marks the
        // copy as finished.
        FileUtils.CreateFile(steamJson, path);
        loadrpros = true;
        infoText.text = string.Empty;
        PlayerPrefs.SetString("app_version", Application.version);
        System.GC.Collect();
        StartCoroutine(downNowVersion());
    }

    /// <summary>
    /// Same copy as readStreamtxt, but it reads with synchronous File.ReadAllBytes, so a missing
    /// file throws instead of falling back to downNowVersion.
    /// </summary>
    IEnumerator readStreamtxtios()
    {
        byte[] bytes = File.ReadAllBytes(steamfilepath + "VersionList.txt");
        string steamJson = System.Text.Encoding.UTF8.GetString(bytes);
        steamfiles = JsonProcess.decode<VersionData[]>(steamJson);

        loadrpros = false;
        for (int i = 0; i < steamfiles.Length; i++)
        {
            bytes = File.ReadAllBytes(steamfilepath + steamfiles[i].name);
            processBar.fillAmount = (float)i / steamfiles.Length;

            infoText.text = Tool.GetString("本地资源加载中：（{0}/{1})", new object[] { i, steamfiles.Length });
            FileUtils.CreateFile(bytes, ABLoader.path + steamfiles[i].name);
            yield return 0;
        }
        FileUtils.CreateFile(steamJson, path);
        loadrpros = true;
        infoText.text = string.Empty;
        PlayerPrefs.SetString("app_version", Application.version);
        System.GC.Collect();
        StartCoroutine(downNowVersion());
    }

    /// <summary>
    /// Starts Load and returns at once, so a caller yielding on this does not wait for loading to
    /// finish.
    /// </summary>
    public IEnumerator downNowVersion()
    {
        StartCoroutine(Load());
        yield break;
    }

    /// <summary>
    /// Each LoadXml call fills datatext, which is parsed before the next call. Dictionary.Add
    /// throws on a repeated id, and the maps filled by Add are added to rather than recreated here,
    /// so this sequence must run only once per process.
    /// </summary>
    IEnumerator Load()
    {
        processBar.fillAmount = 0;
        loadrpros = false;
        if (GameCache.MusicOn)
        {
            // LoadFx returns the clip, which is played directly as startup audio.
            audio.clip = ABLoader.LoadFx(this, "70014");
            audio.Play();
        }
        infoText.text = Tool.GetString("加载资源中，不消耗流量", null);
        yield return StartCoroutine(LoadXml("xml/clothesandwing.a_xml"));
        var clothes_array = XmlProcess.DeserializeObject<Clothesandwing[]>(datatext.text);
        for (int i = 0; i < clothes_array.Length; i++)
        {
            GameData.goods.Add(clothes_array[i].id, clothes_array[i]);
        }

        yield return StartCoroutine(LoadXml("xml/shop.a_xml"));
        var shops = XmlProcess.DeserializeObject<Shop[]>(datatext.text);
        for (int i = 0; i < shops.Length; i++)
        {
            GameData.shop.Add(shops[i].id, shops[i]);
        }

        yield return StartCoroutine(LoadXml("xml/item.a_xml"));
        var items = XmlProcess.DeserializeObject<Item[]>(datatext.text);
        for (int i = 0; i < items.Length; i++)
        {
            GameData.item.Add(items[i].id, items[i]);
        }

        yield return StartCoroutine(LoadXml("xml/pay.a_xml"));
        var pays = XmlProcess.DeserializeObject<Pay[]>(datatext.text);
        for (int i = 0; i < pays.Length; i++)
        {
            GameData.pay.Add(pays[i].id, pays[i]);
        }

        yield return StartCoroutine(LoadXml("xml/tejia.a_xml"));
        var tejias = XmlProcess.DeserializeObject<Tejia[]>(datatext.text);
        foreach (var item in tejias)
        {
            GameData.sp.Add(item.id, item);
        }

        yield return StartCoroutine(LoadXml("xml/lottery.a_xml"));
        var lotterys = XmlProcess.DeserializeObject<Lottery[]>(datatext.text);
        // Rows of type 1 go to lotteryYF and every other type to lotteryTG, each adding gailv to
        // its Max total. For example, type-1 weights 10 and 30 add 40 to lotteryYFMax.
        for (int i = 0; i < lotterys.Length; i++)
        {
            if (lotterys[i].type == 1)
            {
                GameData.lotteryYF.Add(lotterys[i]);
                GameData.lotteryYFMax += lotterys[i].gailv;
            }
            else
            {
                GameData.lotteryTG.Add(lotterys[i]);
                GameData.lotteryTGMax += lotterys[i].gailv;
            }
        }

        #region 任务
        yield return StartCoroutine(LoadXml("xml/obj.a_xml"));
        var objs = XmlProcess.DeserializeObject<Obj[]>(datatext.text);
        foreach (var item in objs)
        {
            GameData.ObjMap.Add(item.id, item);
        }


        yield return StartCoroutine(LoadXml("xml/task.a_xml"));
        var tasks = XmlProcess.DeserializeObject<Task[]>(datatext.text);
        foreach (var item in tasks)
        {
            GameData.taskMap.Add(item.id, item);
        }


        yield return StartCoroutine(LoadXml("xml/sign.a_xml"));
        var signs = XmlProcess.DeserializeObject<Sign[]>(datatext.text);
        foreach (var item in signs)
        {
            GameData.signMap.Add(item.id, item);
        }
        #endregion

        #region 乐器和行头
        yield return StartCoroutine(LoadXml("xml/instruments.a_xml"));
        var instruments = XmlProcess.DeserializeObject<Instruments[]>(datatext.text);
        foreach (var item in instruments)
        {
            GameData.musicMap.Add(item.id, item);
        }


        yield return StartCoroutine(LoadXml("xml/player.a_xml"));
        GameData.player.AddRange(XmlProcess.DeserializeObject<Player[]>(datatext.text));


        yield return StartCoroutine(LoadXml("xml/level.a_xml"));
        var roadRwards = XmlProcess.DeserializeObject<Level[]>(datatext.text);
        // Each level row goes into both the id map and the ordered list, in file order.
        for (int i = 0; i < roadRwards.Length; i++)
        {
            GameData.roadRwardMap.Add(roadRwards[i].id, roadRwards[i]);
        }
        for (int i = 0; i < roadRwards.Length; i++)
        {
            GameData.roadLevels.Add(roadRwards[i]);
        }
        #endregion

        yield return StartCoroutine(LoadXml("xml/synthesis.a_xml"));
        var syns = XmlProcess.DeserializeObject<Synthesis[]>(datatext.text);
        for (int i = 0; i < syns.Length; i++)
        {
            GameData.synthesisMap.Add(syns[i].id, syns[i]);
        }
        yield return StartCoroutine(LoadXml("xml/obstacle.a_xml"));
        var obstacels = XmlProcess.DeserializeObject<Obstacle[]>(datatext.text);
        foreach (var item in obstacels)
        {
            GameData.obstacleMap.Add(item.id, item);

        }
        // Collects createrule music names to preload below; names are not de-duplicated.
        List<string> sounds = new List<string>();


        yield return StartCoroutine(LoadXml("xml/createrule.a_xml"));
        var creates = XmlProcess.DeserializeObject<CreateRule[]>(datatext.text);
        List<int> senceIds = new List<int>();
        GameData.FloorFirst = new Dictionary<int, int>();
        // A music value of "-1" means no sound to preload. Each sence id is recorded once, with
        // FloorFirst taking FloorIds[0] from the first rule seen for that sence, so each rule
        // needs at least one floor id.
        foreach (var item in creates)
        {
            if (!item.music.Equals("-1"))
            {
                sounds.Add(item.music);
            }
            GameData.createRuleMap.Add(item.id, item);
            if (!senceIds.Contains(item.sence))
            {
                senceIds.Add(item.sence);
                GameData.FloorFirst.Add(item.sence, item.FloorIds[0]);
            }
        }



        yield return StartCoroutine(LoadXml("xml/discount.a_xml"));
        GameData.disMap = XmlProcess.DeserializeObject<Discount[]>(datatext.text);

        // limit is each distance as a fraction of the last row's distance, so the last row gets 1.
        // For example, distances 100, 250 and 500 give 0.2, 0.5 and 1.
        for (int i = 0; i < GameData.disMap.Length; i++)
        {
            GameData.disMap[i].limit = (float)GameData.disMap[i].distance / GameData.disMap[GameData.disMap.Length - 1].distance;
        }


        yield return StartCoroutine(LoadXml("xml/match.a_xml"));
        var matchs = XmlProcess.DeserializeObject<Match[]>(datatext.text);
        // Rows with tye 1 become note matches and all others candy matches; both lists are then
        // sorted ascending by ranking.
        for (int i = 0; i < matchs.Length; i++)
        {
            if (matchs[i].tye == 1)
            {
                GameData.noteMatch.Add(matchs[i]);
            }
            else
            {
                GameData.candyMacth.Add(matchs[i]);
            }
        }

        GameData.candyMacth.Sort((Match x, Match y) =>
        {
            return x.ranking.CompareTo(y.ranking);
        });
        GameData.noteMatch.Sort((Match x, Match y) =>
        {
            return x.ranking.CompareTo(y.ranking);
        });

        yield return StartCoroutine(LoadXml("xml/baoxiangsuiji.a_xml"));
        GameData.BaoxiangsuijiMap = XmlProcess.DeserializeObject<Baoxiangsuiji[]>(datatext.text);

        yield return StartCoroutine(LoadXml("xml/rankingaward.a_xml"));
        var waward = XmlProcess.DeserializeObject<RankingAward[]>(datatext.text);

        #region 蛋卷飞行

        GameData.WorldrankList = new List<RankingAward>();
        for (int i = 0; i < waward.Length; i++)
        {
            GameData.WorldrankList.Add(waward[i]);
        }

        yield return StartCoroutine(LoadXml("xml/flight.a_xml"));
        var flys = XmlProcess.DeserializeObject<Flight[]>(datatext.text);
        GameData.WingRoadMap = new Dictionary<int, List<Flight>>();
         
        // Groups flight rows by chibangid, keeping file order within each group.
        for (int i = 0; i < flys.Length; i++)
        {
            if (!GameData.WingRoadMap.ContainsKey(flys[i].chibangid))
            {
                GameData.WingRoadMap.Add(flys[i].chibangid, new List<Flight>());
            }
            GameData.WingRoadMap[flys[i].chibangid].Add(flys[i]);
        }
        #endregion

        yield return StartCoroutine(LoadXml("xml/pkbonus.a_xml"));
        GameData.Pkbonuss = XmlProcess.DeserializeObject<Pkbonus[]>(datatext.text);

		yield return StartCoroutine(LoadXml("xml/bisaiai.a_xml"));
		var bsas = XmlProcess.DeserializeObject<Bisaiai[]>(datatext.text);
		// Groups ratios by type in file order. For example, rows (type 2, ratio 5) and (type 2,
		// ratio 8) give bisaiaiMap[2] = {5, 8}.
		Dictionary<int, List<int>> bsad = new Dictionary<int, List<int>>();
		foreach (var item in bsas)
		{
			if (!bsad.ContainsKey(item.type))
			{
				bsad.Add(item.type, new List<int>());
			}
			bsad[item.type].Add(item.ratio);
		}
		foreach (var item in bsad)
		{
			GameData.bisaiaiMap.Add(item.Key, item.Value.ToArray());
		}

        yield return StartCoroutine(LoadXml("xml/languages.a_xml"));
        var languages = XmlProcess.DeserializeObject<Languages[]>(datatext.text);
        GameData.LanguagesMap = new Dictionary<string, string>();
        // Maps each language id to its chinese column only.
        for (int i = 0; i < languages.Length; i++)
        {
            GameData.LanguagesMap.Add(languages[i].id, languages[i].chinese);
        }

        // From here the bar moves in fixed steps set by hand rather than by measured progress.
        processBar.fillAmount = 0.1f;
        for (int i = 0; i < sounds.Count; i++)
        {
            ABLoader.LoadFx(this, sounds[i]);
            // The bar jumps to 0.2 once i passes half the count; with 10 sounds, that happens at i
            // = 6.
            if (i > sounds.Count / 2)
            {
                processBar.fillAmount = 0.2f;
            }
            yield return 0;
        }

        processBar.fillAmount = 0.3f;
        ABLoader.LoadSceneModel(this, "scene_music");
        processBar.fillAmount = 0.4f;
        yield return 0;
        ABLoader.LoadSceneModel(this, "scene_item");
        processBar.fillAmount = 0.5f;
        yield return 0;

        Resources.UnloadUnusedAssets();
        // progress = 0.5 + i/10 and is applied only while below 0.8, so only the first three
        // scenes move the bar (0.5, 0.6, 0.7).
        for (int i = 0; i < senceIds.Count; i++)
        {
            ABLoader.LoadSceneModel(this, "scene_" + senceIds[i]);
            yield return 0;
            ABLoader.LoadTexure2D(this, "scene_" + senceIds[i]);
            yield return 0;
            float progress = 0.5f + i / 10.0f;
            if (progress < 0.8)
            {
                processBar.fillAmount = progress;
            }
        }

        yield return StartCoroutine(LoadXml("xml/lightmapdata.a_xml"));
        // This bundle holds a JSON string array; each lightmap name maps to its 1-based position.
        var lightmapdatas = JsonProcess.decode<string[]>(datatext.text);
        for (int i = 0; i < lightmapdatas.Length; i++)
        {
            AssetBundleManager.LightMap.Add(lightmapdatas[i], i + 1);
        }
        Resources.UnloadUnusedAssets();

        ABLoader.LoadFx(this, "jiangli");
        // Each lightmap has a far and a near texture; the bar is set to 0.8 on the second entry.
        for (int i = 0; i < lightmapdatas.Length; i++)
        {
            ABLoader.LoadTexure2D(this, lightmapdatas[i] + "far");

            yield return 0;
            ABLoader.LoadTexure2D(this, lightmapdatas[i] + "near");

            yield return 0;
            if (i == 1)
            {
                processBar.fillAmount = 0.8f;
            }
        }

        processBar.fillAmount = 0.9f;
        ABLoader.LoadSprite(this, spriteType.Item, string.Empty);
        yield return 0;
        ABLoader.LoadSprite(this, spriteType.Head, string.Empty);
        Resources.UnloadUnusedAssets();
        // Runs only after all tables and assets above are in place.
        GameItemRule.init();

        //立马给我刷新
        System.GC.Collect();
        processBar.fillAmount = 1;
        // The animator trigger fires before CheckOver hides the check panel.
        attop.SetTrigger("start");
        CheckOver();
    }

    /// <summary>
    /// Opens the bundle from the local bundle folder, takes its first TextAsset into datatext, and
    /// unloads the bundle with false so the text asset stays usable. On a request error or a null
    /// bundle, datatext keeps its previous value, and infoText shows the file name or the exception
    /// message.
    /// </summary>
    IEnumerator LoadXml(string file)
    {
        loader = new WWW("file://" + ABLoader.path + file);
        yield return loader;
        // C# forbids yield return inside a try that has a catch, which is why the request is
        // awaited before the try and only yield break appears inside it.
        try
        {
            if (loader.error == null)
            {
                AssetBundle ab = loader.assetBundle;
                if (ab == null)
                {
                    infoText.text = file;
                    yield break;
                }
                // Indexing [0] needs at least one TextAsset; an empty bundle throws here and the
                // exception is shown by the catch below.
                datatext = ab.LoadAllAssets<TextAsset>()[0];
                ab.Unload(false);
                yield break;
            }
        }
        catch (System.Exception ex)
        {
            infoText.text = ex.Message;
        }
        yield break;

    }

    /// <summary>
    /// Restores the system sleep setting, starts the remote update checker, shows the login view
    /// and hides the check panel. On Android it also initializes the SDK with the app id and key,
    /// starts it, and sets the channel.
    /// </summary>
    void CheckOver()
    {
        UnityEngine.Screen.sleepTimeout = -2;
        // The DownLoad component does its work from its own Start; it destroys itself right away
        // unless TimeTick's checkPack flag is set.
        var go = new GameObject();
        go.name = "checkserver";
        go.AddComponent<DownLoad>();
        LoginScene.instance.laterShow();
        check.SetActive(false);
        UmengManager.instance.Init();


        if (Application.platform == RuntimePlatform.Android)
        {
            string AppID = "YOUR_APP_ID";
            string AppKey = "YOUR_APP_KEY";
            Dictionary<string, string> bd = new Dictionary<string, string>();
            bd.Add(SDKUnityProtocolKeys.APP_ID, AppID);
            bd.Add(SDKUnityProtocolKeys.APP_KEY, AppKey);
            string jsonStr = Json.Serialize(bd);
            SDKUnityCore.init(jsonStr);
            SDKUnityCore.DP_Start();
            GameData.channel = "uc";
        }
    }

    /// <summary>
    /// The same SDK initialization as the Android branch of CheckOver, without the start call or
    /// the channel setting.
    /// </summary>
    public void Init()
    {
        string AppID = "YOUR_APP_ID";
        string AppKey = "YOUR_APP_KEY";
        Dictionary<string, string> bd = new Dictionary<string, string>();
        bd.Add(SDKUnityProtocolKeys.APP_ID, AppID);
        bd.Add(SDKUnityProtocolKeys.APP_KEY, AppKey);
        string jsonStr = Json.Serialize(bd);
        SDKUnityCore.init(jsonStr);
    }
}
