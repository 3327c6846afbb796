/*
 * Bridges Unity C# to Java classes on Android. A static constructor captures the current activity.
 * The init, pay and exit calls are posted onto that activity's UI thread, and the DP_ methods
 * report lifecycle, user, payment, currency, item and level events through a lazily created Java
 * class. All calls except the DP_Class getter return at once off Android, so callers need no
 * platform check. Reporting calls never throw: they store any exception message in pte.sdkError,
 * and nothing clears it, so a later success leaves an earlier message in place.
 */
using UnityEngine;

public class SDKUnityCore : MonoBehaviour
{
		/// <summary>
		/// Current Android activity, captured once by the static constructor; it stays null off
		/// Android, which is why every use of it checks the platform first.
		/// </summary>
		public static AndroidJavaObject mContext;
		public static string ssss;
		private static AndroidJavaRunnable cn;

		static  SDKUnityCore ()
		{
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// The UnityPlayer class handle is disposed after reading currentActivity, and only
				// the activity object is kept.
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						mContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				}
		}

		public static void init (string json)
		{
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// The Java initSDK call is posted to the activity's UI thread, so it may run after
				// init has already returned.
				mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
						
						using (AndroidJavaClass jc = new AndroidJavaClass ("cn.uc.paysdk.SDKDemoUnityCore")) {
								jc.CallStatic ("initSDK", mContext, json);

						}
				}));



		}

		public static void pay (string json)
		{
				
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
						
						using (AndroidJavaClass jc = new AndroidJavaClass ("cn.uc.paysdk.SDKDemoUnityCore")) {
								object[] parameter = { mContext, json };
								jc.CallStatic ("pay", parameter);
						}
				}));



		}

		public static void exitSDK ()
		{
				
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
						
						using (AndroidJavaClass jc = new AndroidJavaClass ("cn.uc.paysdk.SDKDemoUnityCore")) {
								object[] parameter = { mContext };
								jc.CallStatic ("exitSDK", parameter);
						}
				}));
		}
		private static AndroidJavaClass dP_Class;
		/// <summary>
		/// Created on first access and reused afterwards; if creation throws, the field stays null
		/// and the next access tries again.
		/// </summary>
		public static  AndroidJavaClass DP_Class {
		
				get { 

						
						if (dP_Class == null) {
								dP_Class = new AndroidJavaClass ("uc.cn.dp_sdk_android_demo.TestSendEvent");
						}
						return dP_Class;
				}
		}
		
		//1.激活
		public static void DP_AC ()
		{


				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Exceptions are swallowed here, and only the message is kept in pte.sdkError. The same
				// pattern is used by every reporting method below.
				try {
						DP_Class.CallStatic ("appActivation");

				} catch (System.Exception e) {
						pte.sdkError = e.Message;
				}
		 
			
		}

	public static void DP_test(){
		
	}
		//2.开始
		public static void DP_Start ()
		{
               if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// Startup sends no user data, so it can be reported before GameCache.user
						// is set.
						DP_Class.CallStatic ("appStartup");

				} catch (System.Exception e) {
						pte.sdkError = e.Message;
				}

		}
		//错误
		public static void DP_Crash (string s)
		{
				
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// The Java method is called as one returning a string, and that returned
						// value is discarded.
						DP_Class.CallStatic<string> ("appCrash", s);
				} catch (System.Exception e) {
						pte.sdkError = e.Message;
				}
		}
		//3.1角色创建

        public static void DP_Create_User() { 


              if (Application.platform != RuntimePlatform.Android) {
						return;
				}

				try {
				
                     // GameCache.user is read inside the try, so a missing user ends up in pte.sdkError
                     // rather than being thrown.
                     DP_Class.CallStatic("createUser", GameCache.user.platformid); 

			   } catch (System.Exception e) {
						
						pte.sdkError = e.Message;
				}
		}
		//3.2角色登录
		
        public static void DP_Login_User() { 

				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// Login reports the same platformid as createUser, not the user name that
						// the payment, item and level events send.
						DP_Class.CallStatic ("onlineUser",GameCache.user.platformid); 
				} catch (System.Exception e) {
						pte.sdkError = e.Message;
				}
		}
		
		//3.3角色登出
		
        public static void DP_Out_User() { 

                     if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// Logout sends no user identifier at all.
						DP_Class.CallStatic ("offlineUser"); 
				} catch (System.Exception e) {
						pte.sdkError = e.Message;
				}
		}
		
		//4.1创建游戏角色
		
        public static void DP_Create_Role() { 


		}
		//4.2游戏角色登陆
		
        public static void DP_Login_Role() { 


		}
		//4.3游戏角色登出
        public static void DP_Out_Role() { 


		}
		
		//4.4角色升级
		
        public static void DP_UpLevel() { 


		}
		
		//5.1购买充值
		
        public static void DP_Pay(string paytype, int amount)
		{

				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Arguments go in the order user name, pay type, amount, with amount sent as an
				// int.
				try {DP_Class.CallStatic ("chargeOk", GameCache.user.name, paytype, amount);	 } catch (System.Exception e) {			
						pte.sdkError = e.Message;
				}
		 
		 	}

        public static void DP_PayLose(int amount, string payment, string reason)
		{

				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// The Java order differs from the C# parameters: payment comes before amount, and
				// reason comes last. For example, DP_PayLose(100, "card", "timeout") sends (name,
				// "card", 100, "timeout").
				try {DP_Class.CallStatic ("chargeFailed", GameCache.user.name, payment, amount, reason);	 } catch (System.Exception e) {			
						pte.sdkError = e.Message;
				}
		 
		 	}
		


		//5.2虚拟币获得
		
        public static void DP_GetCurrency(string source, string coinType, int number)
		{
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Source and coinType are swapped relative to the C# signature:
				// DP_GetCurrency("quest", "gold", 50) sends (name, "gold", "quest", 50).
				try {DP_Class.CallStatic ("gainCoins", GameCache.user.name, coinType, source, number);	 } catch (System.Exception e) {	
						pte.sdkError = e.Message;
				}
		 
		}
		//5.3虚拟币消耗
		
        public static void DP_UseCurrency(string destination, string coinType, int number)
		{
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Here destination comes before coinType, matching the C# order, unlike gainCoins.
				try {	DP_Class.CallStatic ("consumeCoins", GameCache.user.name, destination, coinType, number);		 } catch (System.Exception e) {	
						pte.sdkError = e.Message;
				}
		}
		
		//5.4虚拟币购买物品
		
        public static void DP_BuyCurrency(string coinType, int number, string itemname, int amount)
		{

				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// Sends the coin type and coin count spent, then the item name and item
						// count bought, for example (name, "gold", 30, "sword", 1).
						DP_Class.CallStatic ("consumeForItems", GameCache.user.name, coinType, number, itemname, amount);	
				} catch (System.Exception e) {	
						pte.sdkError = e.Message;
				}		 
		}

		//5.5物品获得
		
        public static void DP_GetItem(string source, string itemname, int number)
		{
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Order matches the C# parameters: source, item name, count.
				try {	DP_Class.CallStatic ("gainItems", GameCache.user.name, source, itemname, number);	
				} catch (System.Exception e) {	
						pte.sdkError = e.Message;
				}		 
		}

        //5.6物品消耗
		
        public static void DP_UseItem(string destination, string itemname, int number)
        {
                if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				// Order matches the C# parameters: destination, item name, count.
				try {	DP_Class.CallStatic ("useItems", GameCache.user.name, destination, itemname, number);	
				} catch (System.Exception e) {	
						pte.sdkError = e.Message;
				} 

		}
		
		//5.7关卡开始
		
        public static void DP_StartLevel(string mission) { 

                if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// Level events map to startActivity here and to finishActivity in
						// DP_EndLevel, both keyed by the mission string.
						DP_Class.CallStatic ("startActivity", GameCache.user.name, mission); 	
				} catch (System.Exception e) {	
						pte.sdkError = e.Message;
				} 

		}
		//5.8关卡结束
		
        public static void DP_EndLevel(string mission, int duration) { 
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				try {
						// duration is passed through unchanged as an int, so the caller decides
						// its unit.
						DP_Class.CallStatic ("finishActivity", GameCache.user.name, mission, duration);
				} catch (System.Exception e) {	
						pte.sdkError = e.Message;
				}
		}



}
