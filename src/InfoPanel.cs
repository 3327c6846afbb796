using UnityEngine;
using UnityEngine.UI;
using AceUnityTool.engineEx.UI.layout;

/// <summary>
/// A notice screen (UIType.InfoPanel): shows the text it is opened with.
/// </summary>
public class InfoPanel : UIChild
{
    [SerializeField]
    private Text info;
    public override void Open(object data)
    {
        gameObject.SetActive(true);
        info.text = data as string;
        SetIndex();
    }
}
