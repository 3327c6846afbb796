/*
 * Drives a settings panel with music and sound-effect toggles and a version label. Each toggle
 * button's interactable flag is its on/off state. A click flips that flag, moves the paired knob,
 * updates GameCache and saves 1 or 0 to PlayerPrefs. Start seeds the flags inverted from GameCache
 * and then clicks both toggles, so the panel ends on the saved settings. UIRoot closes the panel
 * by its Code.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvenia;

public class SetupMusic :AceUnityTool.engineEx.UI.layout.UIChild
{
    public static SetupMusic instance;
    [SerializeField]
    private Button music;
    [SerializeField]
    private Button music1;
    [SerializeField]
    private AudioSource audio;
    [SerializeField]
    private Button effect;
    [SerializeField]
    private Button effect1;
    [SerializeField]
    private Text text;
       
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        text.text = Application.version.ToString();
        // Replaces any serialized AudioSource with the one on MainScene, so MainScene.Instance
        // must exist before Start runs.
        audio = MainScene.Instance.GetComponent<AudioSource>();
        // Inverted because the two click calls below flip the flags back; for example, MusicOn
        // true gives false here, then Clickmusic sets it true, plays audio and keeps MusicOn true.
        music.interactable =!GameCache.MusicOn;
        effect.interactable = !GameCache.FXOn;
        ClickEffect();
        Clickmusic();
    }
    
    public void Clickmusic()
    {
        bool value = true;
        if (music.interactable == false)
        {
            music1.transform.localPosition = new Vector3(150f, 5f, 0f);
            music.interactable = true;
            audio.Play();
            GameCache.MusicOn = true;
        }
        else if (music.interactable == value)
        {
            music1.transform.localPosition = new Vector3(65f, 5f, 0f);
            music.interactable = false;
            audio.Pause();
            GameCache.MusicOn = false;
        }
        PlayerPrefs.SetInt("MusicOn", GameCache.MusicOn ? 1 : 0);
    }
    public void ClickEffect()
    {
        bool value = true;
        if (effect.interactable == false)
        {
            effect1.transform.localPosition = new Vector3(153f, 19f, 0f);
            effect.interactable = true;
            GameCache.FXOn = true;
        }
        else if (effect.interactable == value)
        {
            effect1.transform.localPosition = new Vector3(65f, 19f, 0f);
            effect.interactable = false;
            GameCache.FXOn = false;
        }
        PlayerPrefs.SetInt("FXOn", GameCache.FXOn ? 1 : 0);
    }
    public override void Open()
    {
        gameObject.SetActive(true);
    }
    public override void Open(object data)
    {
        gameObject.SetActive(true);
    }
    public void BackClick()
    {
        UIRoot.Instance.Close(Code);
    }
    public void OpenTip()
    {
        // Opens the TITLE_LOGIN screen before closing this panel.
        UIRoot.Instance.Open((int)UIType.TITLE_LOGIN);
        UIRoot.Instance.Close(Code);
    }
    private void OnDestroy()
    {
        instance = null;
    }

}
