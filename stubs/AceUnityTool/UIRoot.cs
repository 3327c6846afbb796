// Stand-in of the AceUnityTool UI layout library: UIChild (a screen) and UIRoot (opens, registers and
// closes screens by code). Only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace AceUnityTool.engineEx.UI.layout
{
    public enum CloseType { CleanHistory, OTHER }

    /// <summary>A screen: created once by UIRoot.Create, registered under a code, then opened with its data.</summary>
    public abstract class UIChild : MonoBehaviour
    {
        public int Code { get; internal set; }
        /// <summary>Brings the screen in front of the others.</summary>
        public void SetIndex() { transform.SetAsLastSibling(); }
        public virtual void Open() { gameObject.SetActive(true); }
        public virtual void Open(object data) { Open(); }
    }
}

public class UIRoot : MonoBehaviour
{
    static UIRoot instance;
    readonly Dictionary<int, AceUnityTool.engineEx.UI.layout.UIChild> screens = new Dictionary<int, AceUnityTool.engineEx.UI.layout.UIChild>();
    readonly List<int> history = new List<int>();

    /// <summary>The UI root of the scene (found when first asked, so it does not depend on Awake).</summary>
    public static UIRoot Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<UIRoot>();
            return instance;
        }
    }

    public void Open(int code) { Open(code, null, false); }
    public void Open(int code, object data) { Open(code, data, true); }
    void Open(int code, object data, bool withData)
    {
        AceUnityTool.engineEx.UI.layout.UIChild child;
        if (!screens.TryGetValue(code, out child) || child == null)
        {
            screens.Remove(code);
            Create(code);
            child = screens[code];
        }
        history.Remove(code);
        history.Add(code);
        child.gameObject.SetActive(true);
        if (withData) child.Open(data); else child.Open();
    }

    public void Close(int code) { Close(code, AceUnityTool.engineEx.UI.layout.CloseType.OTHER); }
    /// <summary>Hides the screen; CleanHistory also closes every screen opened on top of it.</summary>
    public void Close(int code, AceUnityTool.engineEx.UI.layout.CloseType type)
    {
        int at = history.IndexOf(code);
        if (type == AceUnityTool.engineEx.UI.layout.CloseType.CleanHistory && at >= 0)
            foreach (int above in history.GetRange(at + 1, history.Count - at - 1)) Hide(above);
        Hide(code);
    }

    void Hide(int code)
    {
        history.Remove(code);
        if (screens.TryGetValue(code, out var child) && child != null) child.gameObject.SetActive(false);
    }

    /// <summary>Makes the screen of this code; the subclass loads it and calls Register.</summary>
    public virtual void Create(int code) { }

    protected void Register(int code, int parent, AceUnityTool.engineEx.UI.layout.UIChild child)
    {
        child.Code = code;
        screens[code] = child;
    }
}
