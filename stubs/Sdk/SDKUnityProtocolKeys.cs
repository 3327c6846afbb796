// Stand-in of the UC SDK's Unity protocol keys (the names of the init fields).
namespace Sdk
{
    public static class SDKUnityProtocolKeys
    {
        public const string APP_ID = "appId";
        public const string APP_KEY = "appKey";
    }
}
