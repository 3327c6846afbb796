/*
 * Extension on MonoBehaviour that starts a NetIO.Post request as a coroutine on the calling
 * component. When load is true, a completion delegate closing NetWait.Instance goes with it;
 * otherwise none is passed.
 */
using System.Collections.Generic;
using UnityEngine;
public static class Ex
{
    public static void Post<T>(this MonoBehaviour mono, string path, Dictionary<string, string> value, CallBack<ResultDTO<T>> callback = null, ErrorCallBack errorCallBack = null, bool load = true,string errorText = null)
    {
        if (load)
        {
            mono.StartCoroutine(NetIO.Post<T>(path, value, callback, delegate { NetWait.Instance.Close(); }, errorCallBack,errorText));
        }
        else
        {
            
            mono.StartCoroutine(NetIO.Post<T>(path, value, callback, null, errorCallBack ,errorText));
        }

    }
}
