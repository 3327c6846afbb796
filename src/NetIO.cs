/*
 * Coroutine helper that sends a form POST to the game server and routes the reply. Each request
 * carries GameCache.user.platformid plus every supplied field. When the response arrives, over
 * runs first, then either errorCallBack on a transport error or callback with the body decoded as
 * ResultDTO<T>.
 */
using UnityEngine;
using System.Collections;
using AceEngine.Network;
using AceEngine;
using System.Collections.Generic;

public class NetIO
{
    public static string session = null;

    public static IEnumerator Post<T>(string path, Dictionary<string, string> value,
        CallBack<ResultDTO<T>> callback, CallBack over, ErrorCallBack errorCallBack = null, string errorText = null)
    {
        WWWForm form = new WWWForm();
        // Without a user, the coroutine ends before sending and no callback runs, not even over.
        if(GameCache.user != null)
            form.AddField("platformId", GameCache.user.platformid);
        else
            yield break;
        if (value != null)
        {
            foreach (KeyValuePair<string, string> pair in value)
            {
                form.AddField(pair.Key, pair.Value);
            }
        }

        WWW www = new WWW(ServerConstans.GAME_SERVER_ADDRESS + path, form);
        yield return www;

		// over runs before the error check, so it fires on success and on transport failure alike.
		if(over != null) over();

        if (www.error != null)
        {
            if(errorCallBack != null)
            {
                // A non-null errorText replaces the transport error text passed to errorCallBack.
                if (errorText != null) errorCallBack(errorText);
                else errorCallBack(www.error);
            }
            yield break;
        }

        if (callback != null)
        {
            // Only transport errors reach errorCallBack; a reply carrying an error state still
            // decodes and goes to callback, which must check state.
            ResultDTO<T> result = JsonProcess.decode<ResultDTO<T>>(www.text);
            callback(result);
        }
    }
}
