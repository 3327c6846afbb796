// Stand-in of the Unity engine: assets, Resources, AssetBundle and WWW. A bundle or a Resources view
// is a UTF-8 text file in the stand-in's own plain format: as a TextAsset it is its whole text; asked
// for GameObjects, Sprites, AudioClips or Texture2Ds, each non-empty line is one asset: its name, then
// (for a GameObject) its scripts and any array field with its length ("CJChild cols=3") or plain
// field with its value ("GameItem type=Block"). Art is a blank placeholder of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        internal TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }
    public class Texture : Object
    {
        /// <summary>
        /// Every texture in this stub is 1 by 1 pixel unless code sets the size, unlike Unity,
        /// where width and height come from the loaded image.
        /// </summary>
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture
    {
    }
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
    }
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip in this stub lasts 1 second unless code sets it, unlike Unity, where length
        /// is the clip's real duration.
        /// </summary>
        public float length = 1;
    }
    public class Font : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
    }

    /// <summary>One file of the stand-in's plain format, with the assets made from it.</summary>
    public class AssetBundle : Object
    {
        readonly string content;
        readonly Dictionary<Type, Object[]> loaded = new Dictionary<Type, Object[]>();
        internal AssetBundle(string text) { content = text; }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(Encoding.UTF8.GetString(binary)); }

        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
        public Object[] LoadAllAssets(Type type)
        {
            if (loaded.TryGetValue(type, out Object[] all)) return all;
            string[] lines = content.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            if (type == typeof(TextAsset)) all = new Object[] { new TextAsset(content) };
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Object[] gos = loaded.TryGetValue(typeof(GameObject), out Object[] g) ? g : Engine.Build(lines, true);
                loaded[typeof(GameObject)] = gos;
                all = type == typeof(GameObject) ? gos : gos.Select(x => (Object)((GameObject)x).GetComponent(type)).Where(x => x != null).ToArray();
            }
            else all = lines.Select(l => Blank(type, l.Split(' ')[0])).ToArray();
            return loaded[type] = all;
        }
        static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            if (o is Sprite s) s.texture.name = name;
            return o;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object[] all in loaded.Values) foreach (Object o in all) Engine.DestroyNow(o);
            destroyed = true;
        }
    }

    /// <summary>Reads Application.dataPath/Resources/&lt;path&gt;.txt; null where no file is.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, AssetBundle> files = new Dictionary<string, AssetBundle>();
        static AssetBundle File(string path)
        {
            if (files.TryGetValue(path, out AssetBundle ab)) return ab;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return files[path] = System.IO.File.Exists(file) ? new AssetBundle(System.IO.File.ReadAllText(file)) : null;
        }
        /// <summary>
        /// With no type given, this stub loads the first GameObject at the path, unlike Unity,
        /// which returns the first asset of any type.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            AssetBundle ab = File(path);
            return ab == null ? null : ab.LoadAllAssets(type).FirstOrDefault();
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Nothing is unloaded in this stub, and the returned operation is already done, unlike
        /// Unity, where the unload runs over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        internal static void Clear() { files.Clear(); }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>file:// and http:// URLs are read for real, at once (the form is posted); any other URL is an error.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        /// <summary>
        /// The request has finished inside the constructor, so isDone is always true here and
        /// progress always 1, unlike Unity, where WWW loads in the background and these rise while
        /// it runs.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return bytes == null ? null : AssetBundle.CreateFromMemoryImmediate(bytes); } }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    string file = url.Substring("file://".Length);
                    if (File.Exists(file)) bytes = File.ReadAllBytes(file);
                    else error = "Couldn't open file " + file;
                }
                else if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    HttpResponseMessage reply = form == null
                        ? http.GetAsync(url).GetAwaiter().GetResult()
                        : http.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                    bytes = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
                else error = "<url> malformed";
            }
            catch (Exception ex)
            {
                error = ex.InnerException?.Message ?? ex.Message;
            }
        }
    }
}
