/*
 * UI root that builds each screen from the prefab UIPrefab/UI_ plus its code. It registers the
 * screen under a parent taken from GameUIFinal.uiParent, or under itself, and stretches it to the
 * root's size. It also keeps one static AudioSource for PlaySound and asks the platform for a quit
 * dialog on Escape.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
public class GameUI : UIRoot {
  private static AudioSource aud;
  void Awake() {
    if (!GetComponent<AudioSource>()) {
      gameObject.AddComponent<AudioSource>();
    }
    // aud is static, so PlaySound needs a GameUI Awake to have run, and uses the source of the
    // last one that did.
    aud = GetComponent<AudioSource>();
  }
	public override void Create (int code)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UIPrefab/UI_"+code));
    if (GameUIFinal.uiParent.ContainsKey(code))
    {
      Register(code, GameUIFinal.uiParent[code], go.GetComponent<UIChild>());
    }
    else
    {
      // A code without an entry in uiParent is registered as its own parent.
      Register(code, code, go.GetComponent<UIChild>());
    }
    go.transform.SetParent(transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
    go.GetComponent<RectTransform>().sizeDelta = transform.GetComponent<RectTransform>().sizeDelta;
	}

  public static void PlaySound(AudioClip clip) 
  {
    aud.PlayOneShot(clip);
  }
  void Update() 
  {
    if (Input.GetKeyDown(KeyCode.Escape)) 
    {
      // The reply target is given as a method name and this object's name, so renaming either
      // changes what the platform is told to call.
      PlatformIO.CallPlatform(this, "ShowDialog",
        "提示",
        "是否退出游戏",
      
        "CloseCallBack",gameObject.name);
    }
  }

  private void CloseCallBack(string value) 
  {
    // Quits on any reply value.
    Application.Quit();
  }
}
