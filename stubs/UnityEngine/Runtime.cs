// Stand-in of the Unity engine: Time (a simulated clock), Application, Debug, Input, Screen,
// PlayerPrefs (kept in a file under persistentDataPath), Physics (hits nothing) and lightmaps.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float unscaledTime { get { return realtimeSinceStartup; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get { return time; } }
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            realtimeSinceStartup += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        internal static string dataPathField = "Assets", persistentDataPathField = ".", loadedLevelNameField = "";
        internal static RuntimePlatform platformField = RuntimePlatform.LinuxPlayer;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static string dataPath { get { return dataPathField; } }
        public static string persistentDataPath { get { return persistentDataPathField; } }
        public static string streamingAssetsPath { get { return dataPathField + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { return persistentDataPathField; } }
        public static RuntimePlatform platform { get { return platformField; } }
        public static bool isMobilePlatform { get { return platformField == RuntimePlatform.Android || platformField == RuntimePlatform.IPhonePlayer; } }
        public static string version = "1.0";
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string loadedLevelName { get { return loadedLevelNameField; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.LoadLevel(name);
            return new AsyncOperation { isDone = true };
        }
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        internal static void Log(string condition, string stack, LogType type) { logMessageReceived?.Invoke(condition, stack, type); }
        internal static void ClearLogCallbacks() { logMessageReceived = null; }
    }

    public static class Debug
    {
        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.Logs.Add(type + ": " + text);
            if (Engine.Logs.Count > 5000) Engine.Logs.RemoveAt(0);
            Engine.LogHandler?.Invoke((type == LogType.Log ? "" : type + ": ") + text);
            Application.Log(text, stack, type);
        }
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogException(Exception ex) { Write(LogType.Exception, ex.GetType().Name + ": " + ex.Message, ex.StackTrace ?? ""); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319 }

    /// <summary>Keys and the mouse as a test or the host presses them; a press lasts one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        /// <summary>Presses a key for the next frame (what the player's keyboard or back button would do).</summary>
        public static void Press(KeyCode key) { down.Add(key); held.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string name) { return 0; }
        internal static void EndFrame() { down.Clear(); held.Clear(); }
        internal static void Clear() { EndFrame(); }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static float dpi = 160;
    }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath; written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        internal static void Reload()
        {
            prefs = System.IO.File.Exists(File)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, object>();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(prefs));
        }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void SetInt(string key, int value) { prefs[key] = (long)value; }
        public static void SetFloat(string key, float value) { prefs[key] = (double)value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { return prefs.TryGetValue(key, out object v) && v is long l ? (int)l : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float def)
        {
            return prefs.TryGetValue(key, out object v) && (v is double || v is long) ? Convert.ToSingle(v) : def;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return prefs.TryGetValue(key, out object v) && v is string s ? s : def; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    /// <summary>No physics: rays hit nothing (the tests call the scripts' trigger callbacks).</summary>
    public static class Physics
    {
        internal static readonly List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "LeftBlock", "music", "musicClip", "Block" };
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar, lightmapNear;
    }
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = { new LightmapData() };
    }
}
