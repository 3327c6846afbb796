/*
 * Forwards calls from Unity scripts to the current Android activity by method name, either with or
 * without a typed return value. Both paths create a UnityPlayer class handle and the
 * currentActivity object on first use. They keep these in static fields, so every later call
 * reuses the same activity object.
 */
using UnityEngine;

/// <summary>
/// unity跟android/ios平台交互
/// </summary>
public static class PlatformIO
{
    /// <summary>
    /// Shared by both CallAndroid overloads; set on first use and never released here.
    /// </summary>
    static AndroidJavaClass jc;
    static AndroidJavaObject jo;

    #region protocol
    /// <summary>
    /// 客户端调用平台方法
    /// </summary>
    /// <param name="mono"></param>
    /// <param name="funcName"></param>
    /// <param name="value"></param>
    public static void CallPlatform(this MonoBehaviour mono, string funcName, params object[] value)
    {
        CallAndroid(mono, funcName, value);
    }
    /// <summary>
    /// 客户端获取平台数据
    /// </summary>
    /// <typeparam name="T">值类型</typeparam>
    /// <param name="mono"></param>
    /// <param name="funcName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T CallPlatform<T>(this MonoBehaviour mono, string funcName, params object[] value)
    {
        return CallAndroid<T>(mono, funcName, value);
    }
    #endregion
    #region android platform
    static void CallAndroid(this MonoBehaviour mono, string funcName, params object[] value)
    {
        if (jc == null)
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jo == null)
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The params array becomes the Java method's arguments, and funcName names an instance
        // method on the activity.
        jo.Call(funcName, value);
    }
    static T CallAndroid<T>(this MonoBehaviour mono, string funcName, params object[] value)
    {
        
        if (jc == null)
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jo == null)
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // T must be a type that AndroidJavaObject.Call can convert the Java return value to.
        return jo.Call<T>(funcName, value);
    }
    #endregion
}
