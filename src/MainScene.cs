/*
 * Runs the main hub scene. Button handlers open UIRoot panels by UIType. The character model is
 * shown with its wing under a ModelInit mount, and the two currency labels are kept current. Start
 * subscribes to GameData.moneyRefresh and roleChange, and OnDestroy removes both handlers. Start
 * also sets up looping background music and the pay buttons, then either opens the first-run title
 * panel or starts the sign check, mission tip and friend-message polling.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainScene : MonoBehaviour
{
    [SerializeField]
    private Text yinfu;
    [SerializeField]
    private Text candy;
    [SerializeField]
    private Transform modelParent;
    /// <summary>
    /// Bones that LoadModel attaches costume parts to.
    /// </summary>
    public Transform spine, arm_l, arm_r, thigh_l, thigh_r;
    [SerializeField]
    private GameObject FirstPayButton;
    [SerializeField]
    private GameObject PayButton;
    [SerializeField]
    private GameObject giftCodeButton;
    
    /// <summary>
    /// The character currently shown. RoleChange destroys it and replaces it.
    /// </summary>
    private GameObject model;


    [SerializeField]
    private GameObject firstPay;

    [SerializeField]
    public GameObject missionTip;

    [SerializeField]
    public GameObject friendTips;

    [SerializeField]
    public GameObject wingShowBtn;
    [SerializeField]
    public GameObject wingNotShowBtn;

    private float rotationValue;

    public void First()
    {
        FirstPayButton.gameObject.SetActive(false);
    }
    public void Second()
    {
        PayButton.gameObject.SetActive(false);
    }

    public void HomeClick()
    {
        Application.LoadLevel("Room");
    }

    public void PlayerClick()
    {
        UIRoot.Instance.Open((int)UIType.PLAYER);
    }

    public void MissionClick()
    {
        UIRoot.Instance.Open((int)UIType.MISSION);
    }

    public void RewardClick()
    {
        UIRoot.Instance.Open((int)UIType.Reward);
    }

    public void RankClick()
    {
        UIRoot.Instance.Open((int)UIType.RANK);
    }

    public void PlayClick()
    {
        UIRoot.Instance.Open((int)UIType.PLAY);
    }


    public void MusicClick()
    {
        UIRoot.Instance.Open((int)UIType.HouseMusic);
    }

    public void SignClick()
    {
        UIRoot.Instance.Open((int)UIType.SIGN);
    }

    public void FriendsClick()
    {
        UIRoot.Instance.Open((int)UIType.Friends);
    }

    public void PVPClick()
    {
        UIRoot.Instance.Open((int)UIType.PVP);
    }

    public void SetUpMusic()
    {
        UIRoot.Instance.Open((int)UIType.SetUpMusic);
    }
    public void Gift() 
    {
        UIRoot.Instance.Open((int)UIType.Gift);
    }
   

    public bool musicOpen = true;
    public bool effectOpen = true;

    void Awake()
    {
        TimeTick.instance.LoadAllModel();
    }

    /// <summary>
    /// Assigned in Start rather than Awake, so Instance reads null before Start has run.
    /// </summary>
    private static MainScene instance;
    public static MainScene Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Static, so the wing visibility choice carries over to the next MainScene load.
    /// </summary>
    private static bool wingShow = true;

    void Start()
    {
        instance = this;
        TimeTick.instance.LoadAllModel();
        // A background AudioSource is added only when the object has none. It loops the
        // "background" clip.
        if (!this.GetComponent<AudioSource>())
        {

            var bgm = gameObject.AddComponent<AudioSource>();
            bgm.loop = true;
            bgm.clip = ABLoader.LoadFx(this, "background");
            bgm.Play();
        }
        if (!GameCache.MusicOn)
        {
            gameObject.GetComponent<AudioSource>().Pause();
        }
        GameData.moneyRefresh += GameData_moneyRefresh;
        GameData.roleChange += RoleChange;
        // Calls both handlers once so the model and currency labels show current data before any
        // event fires.
        RoleChange();
        GameData_moneyRefresh();

        // firstReward 2 hides the firstPay panel. Below, firstReward 1 hides FirstPayButton, and
        // giftGet 1 hides PayButton.
        if (GameCache.user.firstReward != 2)
        {
            firstPay.SetActive(true);
        }
        else
        {
            firstPay.SetActive(false);
        }

        // -1 means no pending panel. Resetting it after opening means the panel opens only once.
        if (GameCache.OpenID != -1)
        {
            UIRoot.Instance.Open(GameCache.OpenID);
            GameCache.OpenID = -1;
        }

        if (GameCache.user.firstReward == 1)
        {
            First();
        }
        if(GameCache.user.giftGet == 1){
            Second();
        }

        // Without the "Tips" PlayerPrefs key, only the title panel opens. Sign() starts the same
        // three jobs later.
        if (!PlayerPrefs.HasKey("Tips"))
        {
            UIRoot.Instance.Open((int)UIType.TITLE_LOGIN);
        }
        else
        {
            StartCoroutine(laterShowTip());
            StartCoroutine("latersign");
            // Polls friend messages at once and then every 60 seconds. Each call to Sign adds
            // another repeating poll.
            InvokeRepeating("GetFriendMessage", 0, 60);
        }
    }
    public void Sign(){
        StartCoroutine(laterShowTip());
        StartCoroutine("latersign");
        InvokeRepeating("GetFriendMessage", 0, 60);
    }
    

    private IEnumerator latersign(){
        yield return new WaitForSeconds(0.05f);
        // Opens the sign panel once device time reaches nextSignTime. For example, a stored time
        // of 09:00 opens it at or after 09:00.
        if (DateTime.Now >= System.Convert.ToDateTime(GameCache.user.nextSignTime) || GameCache.user.nextSignTime == null)
        {
            UIRoot.Instance.Open((int)UIType.SIGN);
        }
        yield return 0;
    }

    private IEnumerator laterShowTip()
    {
        yield return new WaitForSeconds(2f);
        // Runs two seconds after start. The mission tip is left as it is when no MissionManager
        // exists.
        if (MissionManager.instance != null)
        {
            if (MissionManager.instance.checkAchcom())
            {
                Instance.missionTip.SetActive(true);
            }
            else
            {
                Instance.missionTip.SetActive(false);
            }
        }
        yield return 0;
    }

    private bool canGiveTips;
    /// <summary>
    /// 请求好友信息
    /// </summary>
    public void GetFriendMessage()
    {
        // load is true, so NetWait closes when the request finishes. The result goes to applys.
        this.Post<FriendMessage>(Mapping.getFriendMessage, null, applys, null,true);
    }


    private void applys(ResultDTO<FriendMessage> value)
    {
        
        StartCoroutine(showFriendTips(value));
  
    }
    private IEnumerator showFriendTips(ResultDTO<FriendMessage> value)
    {
        // The tip shows when any of applys, rewards or messages is non-empty. For example, lengths
        // 0, 1, 0 show it, and 0, 0, 0 hide it.
        if (value.result.applys.Length > 0 || value.result.rewards.Length > 0 || value.result.messages.Length > 0)
        {
            canGiveTips = true;
        }
        if (value.result.applys.Length == 0 && value.result.rewards.Length == 0 && value.result.messages.Length == 0)
        {
            canGiveTips = false;
        }
        if (canGiveTips)
        {
            friendTips.gameObject.SetActive(true);
        }
        else
        {
            friendTips.gameObject.SetActive(false);
        }
 
        yield return 0;
    }

    private void RoleChange()
    {
        if (model)
        {
            Destroy(model);
        }
        // Asset name is "act_<role>_<suit>": role 101 with suit 11001 loads "act_101_11001".
        // GameCache.roles must contain user.role.
        model = Instantiate(ABLoader.LoadModel(this, "act_" + GameCache.user.role + "_" + GameCache.roles[GameCache.user.role].suit));
        model.transform.parent = modelParent;
        model.transform.localScale = Vector3.one;
        // Turns the model 180 degrees about Y.
        model.transform.localEulerAngles = new Vector3(0, 180);
        model.transform.localPosition = Vector3.zero;

        // The wing asset is named by the wing id, for example "10001". It is mounted on the
        // model's flyNormal and shown according to wingShow.
        GameObject fly = Instantiate(ABLoader.LoadModel(this, GameCache.user.wing.ToString()));
        fly.transform.parent = model.GetComponent<ModelInit>().flyNormal;
        fly.transform.localPosition = Vector3.zero;
        fly.transform.localScale = Vector3.one;

        fly.transform.localRotation = Quaternion.identity;
        model.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(wingShow);
    }
    void GameData_moneyRefresh()
    {
        yinfu.text = GameCache.user.Note.ToString();
        candy.text = GameCache.user.Candy.ToString();
    }
    void OnDestroy()
    {
        instance = null;
        GameData.roleChange -= RoleChange;
        GameData.moneyRefresh -= GameData_moneyRefresh;
    }

    public void AddYinfu()
    {
        // The argument tells the PAY panel which currency to add: 1 for the yinfu label, 2 for
        // candy.
        UIRoot.Instance.Open((int)UIType.PAY, 1);
    }
    public void AddCandy()
    {
        UIRoot.Instance.Open((int)UIType.PAY, 2);
    }

    public void ModelRotation(float  value)
    {
        if (model)
        {
            // Turns by value degrees about the model's local up axis.
            model.transform.Rotate(Vector3.up * value);
        }
    }

    public void GoAnim()
    {
        // Int Random.Range(1, 4) gives 1 to 3, triggering idle1, idle2 or idle3.
        model.GetComponent<Animator>().SetTrigger("idle" + UnityEngine.Random.Range(1, 4));
    }

    public void FirstPay()
    {
        UIRoot.Instance.Open((int)UIType.FIRST);
    }

    public void FirstPayPanel()
    {
        UIRoot.Instance.Open((int)UIType.HTML);
    }

    public void FirstPayDisnable()
    {
        firstPay.SetActive(false);
    }
    public void WingShowState(bool value)
    {
        wingShow = value;
        // The two buttons are opposites: the show button is visible while the wing is hidden.
        wingShowBtn.SetActive(!wingShow);
        wingNotShowBtn.SetActive(wingShow);
        model.GetComponent<ModelInit>().flyNormal.gameObject.SetActive(wingShow);
    }
}
