// Stand-in of the Umeng analytics SDK: each call is logged; nothing is sent.

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey = "", ChannelId = "";
        internal static void Record(string e) { UnityEngine.Debug.Log("[analytics] " + e); }
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("start " + appKey + " " + channelId); }
        /// <summary>
        /// Empty in this stub, unlike Umeng's, which turns the SDK's own logging on or off; Record
        /// logs regardless.
        /// </summary>
        public static void SetLogEnabled(bool value) { }
        public static void onResume(string appKey, string channelId) { Record("resume"); }
        public static void onPause() { Record("pause"); }
        public static void onKillProcess() { Record("kill"); }
    }

    public static class GA
    {
        public enum BonusSource { 玩家赠送 = 1, 排行奖励, 抽奖 }
        public static void StartLevel(string level) { Analytics.Record("StartLevel " + level); }
        public static void FinishLevel(string level) { Analytics.Record("FinishLevel " + level); }
        public static void Buy(string item, int amount, double price) { Analytics.Record("Buy " + item + " x" + amount + " " + price); }
        public static void Use(string item, int amount, double price) { Analytics.Record("Use " + item + " x" + amount + " " + price); }
        public static void Bonus(double coin, BonusSource source) { Analytics.Record("Bonus " + coin + " " + source); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { Analytics.Record("Bonus " + item + " x" + amount + " " + source); }
    }
}
