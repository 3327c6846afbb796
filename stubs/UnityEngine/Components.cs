// Stand-in of the Unity engine: the built-in components the scripts use. No rendering, physics,
// animation or sound: an Animator keeps its parameters, audio plays nothing, rays hit nothing, a
// CharacterController moves its transform. The Android bridge is a device: it records each call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public int priority = 128;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime, length;
        public bool IsName(string name) { return stateName == name; }
        public int shortNameHash { get { return Animator.StringToHash(stateName ?? ""); } }
        public int fullPathHash { get { return shortNameHash; } }
    }

    /// <summary>Keeps its parameters and the last state played; plays no animation.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, float> layers = new Dictionary<int, float>();
        string state = "";
        public float speed = 1;
        public bool applyRootMotion;
        public int layerCount = 1;
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { parameters[StringToHash(name)] = false; }
        public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
        public void SetBool(int id, bool v) { parameters[id] = v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && v is bool b && b; }
        public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { parameters[id] = v; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) && v is float f ? f : 0; }
        public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
        public void SetInteger(int id, int v) { parameters[id] = v; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return parameters.TryGetValue(id, out object v) && v is int i ? i : 0; }
        public void SetLayerWeight(int layer, float weight) { layers[layer] = weight; }
        public float GetLayerWeight(int layer) { return layers.TryGetValue(layer, out float w) ? w : 0; }
        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void CrossFade(string stateName, float duration) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, length = 1 }; }
        public void Rebind() { parameters.Clear(); }
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public int lightmapIndex = -1, sortingOrder;
        public Vector4 lightmapScaleOffset;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial { get { return mat; } set { mat = value; } }
        public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }
        public Material[] materials { get { return new[] { material }; } set { mat = value.Length > 0 ? value[0] : null; } }
        public bool isVisible { get { return enabled; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>The legacy animation component: keeps the clip asked for; plays nothing.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string clip) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public float height = 2, radius = 0.5f;
        public Vector3 center;
        /// <summary>No physics: moves the transform by the whole motion.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5, farClipPlane = 1000, nearClipPlane = 0.3f;
        public Color backgroundColor;
        public int cullingMask = -1;
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1;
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
        public T Get<T>(string fieldName) { return default(T); }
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
        public static void Label(Rect position, string text) { }
    }
}
