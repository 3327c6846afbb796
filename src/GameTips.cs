/*
 * Tips dialog: opening it stores the "Tips" key in PlayerPrefs. The first close ever also calls
 * MainScene.Instance.Sign, and the "Close" key makes that happen only once per stored preferences.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameTips : UIChild {
  public static GameTips instance;
		void Awake()
		{
			instance = this;
		}
	void Start () {
	
	}
	
	void Update () {
	
	}

	public override void Open()
	{
		gameObject.SetActive(true);
    PlayerPrefs.SetString("Tips", "1");
	}

	public override void Open (object data)
	{
	}

  /// <summary>
  /// 关闭
  /// </summary>
  public void Close() {
    UIRoot.Instance.Close(Code);
    if (!PlayerPrefs.HasKey("Close")) {
      MainScene.Instance.Sign();
      PlayerPrefs.SetString("Close", "1");
    }
  }

	void OnDestroy()
	{
    instance = null;
	}
}
