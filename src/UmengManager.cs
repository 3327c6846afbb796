using UnityEngine;
using AceUnityTool;
using UnityEngine.UI;
using System;
public class UmengManager : MonoBehaviour
{

    public static UmengManager instance;

    void Start()
    {
        instance = this;
    }

    public void Init()
    {
        try
        {
#if !UNITY_EDITOR
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        Umeng.Analytics.StartWithAppKeyAndChannelId(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
#endif
        }
        catch (Exception e)
        {
            
        }
    }
    private bool isPause = true;
    void OnApplicationPause()
    {
        if (isPause)
        {
#if !UNITY_EDITOR
        Umeng.Analytics.onPause();
#endif
        }
        else
        {
#if !UNITY_EDITOR
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
#endif
        }
        isPause = !isPause;
    }


    void OnApplicationQuit()
    {
#if !UNITY_EDITOR
        Umeng.Analytics.onKillProcess();
#endif
    }


}
