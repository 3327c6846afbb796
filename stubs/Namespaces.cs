// Stand-in: the namespaces of outside libraries that the scripts name in a `using` but take nothing from.
// Each holds one empty marker class, since C# sees a namespace of another assembly only through its types.
namespace AceUnityTool { public static class AceUnityToolNamespace { } }
namespace AceEngine { public static class AceEngineNamespace { } }
namespace AceEngine.Network { public static class AceEngineNetworkNamespace { } }
namespace AceEngine.UI { public static class AceEngineUINamespace { } }
namespace AceProject { public static class AceProjectNamespace { } }
namespace AceLand { public static class AceLandNamespace { } }
namespace DarkTonic.MasterAudio { public static class DarkTonicMasterAudioNamespace { } }
namespace Thinksea { public static class ThinkseaNamespace { } }
namespace RenleRo.JSON { public static class RenleRoJSONNamespace { } }
namespace AssetBundles { public static class AssetBundlesNamespace { } }
namespace TableExtend { public static class TableExtendNamespace { } }
namespace Evvenia { public static class EvveniaNamespace { } }
namespace DG.Tweening { public static class DGTweeningNamespace { } }
namespace BestHTTP { public static class BestHTTPNamespace { } }
