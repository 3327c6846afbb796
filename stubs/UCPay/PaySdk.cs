// Stand-in of the UC pay SDK: the Java class cn.uc.paysdk.SDKDemoUnityCore that SDKUnityCore reaches
// through the Android bridge. It serves that class's static calls as soon as the stand-ins are
// loaded, so the game reaches it whenever it runs on Android, without knowing. It records each order
// it is given and answers unpaid: it never calls a payment back. Only a test completes an order, by
// calling TimeTick.PayOver with the order's app_pay_id, as the SDK's success callback would.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using UnityEngine;

namespace UCPay
{
    public static class PaySdk
    {
        public const string ClassName = "cn.uc.paysdk.SDKDemoUnityCore";
        /// <summary>The orders given to pay (activity, json), each as its JSON fields.</summary>
        public static readonly List<Dictionary<string, string>> Orders = new List<Dictionary<string, string>>();

#pragma warning disable CA2255 // the stand-ins are a library, and plugging in at load is the point
        [ModuleInitializer]
        internal static void Plug()
        {
            AndroidJavaObject.Devices[ClassName] = Serve;
        }
#pragma warning restore CA2255

        static object Serve(string method, object[] args)
        {
            if (method == "pay") Orders.Add(JsonConvert.DeserializeObject<Dictionary<string, string>>((string)args[1]));
            return null;
        }
    }
}
