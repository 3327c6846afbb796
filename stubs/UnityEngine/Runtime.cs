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
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum LogType { Log = 3, Exception }

    public static class Application
    {
        internal static string dataPathField = "Assets", persistentDataPathField = ".", loadedLevelNameField = "";
        internal static RuntimePlatform platformField = RuntimePlatform.LinuxPlayer;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static string dataPath { get { return dataPathField; } }
        public static string persistentDataPath { get { return persistentDataPathField; } }
        public static string streamingAssetsPath { get { return dataPathField + "/StreamingAssets"; } }
        public static RuntimePlatform platform { get { return platformField; } }
        public static string version = "1.0";
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get { return loadedLevelNameField; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>
        /// The level loads synchronously and isDone is already true. In Unity the load runs over
        /// later frames and isDone starts false.
        /// </summary>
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
        internal static void Log(string condition, string stack, LogType type) { logMessageReceived?.Invoke(condition, stack, type); }
        internal static void ClearLogCallbacks() { logMessageReceived = null; }
    }

    public static class Debug
    {
        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.LogHandler?.Invoke((type == LogType.Log ? "" : type + ": ") + text);
            Application.Log(text, stack, type);
        }
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void LogException(Exception ex) { Write(LogType.Exception, ex.GetType().Name + ": " + ex.Message, ex.StackTrace ?? ""); }
    }

    public enum KeyCode { Escape = 27, S = 115 }

    /// <summary>Keys as a test or the host presses them; a press lasts one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        /// <summary>Presses a key for the next frame (what the player's keyboard or back button would do).</summary>
        public static void Press(KeyCode key) { down.Add(key); held.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>
        /// An unknown key name gives false in this stub, whereas Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
        internal static void EndFrame() { down.Clear(); held.Clear(); }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, LandscapeRight, AutoRotation }
    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }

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
        /// <summary>
        /// Both arguments are dropped, while Unity's Ray keeps them as origin and direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider { get; internal set; }
    }

    /// <summary>No physics: rays hit nothing (the tests call the scripts' trigger callbacks).</summary>
    public static class Physics
    {
        internal static readonly List<string> Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "LeftBlock", "music", "musicClip", "Block" };
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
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
