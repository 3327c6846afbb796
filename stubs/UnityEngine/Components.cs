// Stand-in of the Unity engine: the built-in components the scripts use. No rendering, physics,
// animation or sound: an Animator keeps its parameters, audio plays nothing, rays hit nothing, a
// CharacterController moves its transform and stops on the road's ground. The Android bridge is a
// device: it records each call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time;
        public int priority = 128;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public struct AnimatorStateInfo { }

    /// <summary>Keeps its parameters; plays no animation.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public float speed = 1;
        public int layerCount = 1;
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { parameters[id] = v; }
        public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
        public void SetInteger(int id, int v) { parameters[id] = v; }
        public void SetLayerWeight(int layer, float weight) { }
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public int lightmapIndex = -1, sortingOrder;
        public Vector4 lightmapScaleOffset;
        public Material sharedMaterial { get { return mat; } }
        public Material material { get { return mat ?? (mat = new Material { name = name }); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>The legacy animation component: plays nothing.</summary>
    public class Animation : Behaviour
    {
        public bool Play() { return true; }
        public void Stop() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
    }
    public class CharacterController : Collider
    {
        /// <summary>The road's ground level: the top of the run's floors, which the road lays at y 0.</summary>
        const float Ground = 0;
        public bool isGrounded { get; private set; }
        /// <summary>
        /// No physics: moves the transform by the whole motion, except that a move ending on or
        /// below the ground stops on it and grounds the controller.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= Ground;
            if (isGrounded) p.y = Ground;
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
    public enum CollisionFlags { None = 0, Below = 4 }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }

    /// <summary>The Android side is a device: each call is recorded and answered with nothing, except
    /// that the activity runs what it is given to run on its UI thread, and calls to a class that a
    /// stand-in serves (Devices) are handed to it.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        /// <summary>Java class name → the stand-in that serves its static calls (method, args).</summary>
        public static readonly Dictionary<string, Func<string, object[], object>> Devices = new Dictionary<string, Func<string, object[], object>>();
        internal readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        protected object Record(string method, object[] args)
        {
            Calls.Add(className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")");
            if (method == "runOnUiThread" && args != null && args.Length > 0 && args[0] is AndroidJavaRunnable run) run();
            return Devices.TryGetValue(className, out var device) ? device(method, args) : null;
        }
        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Record(methodName, args) is T t ? t : default(T); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Record(methodName, args) is T t ? t : default(T); }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
    public delegate void AndroidJavaRunnable();
}

namespace UnityEngine
{
    /// <summary>Immediate-mode GUI: nothing is drawn and no button is pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }
}
