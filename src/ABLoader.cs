/*
 * Loads Unity asset bundles from files under the static path, caches the first asset of each
 * bundle in AssetBundleManager's static maps, and provides sprite setters for UI images and sprite
 * renderers. Each loader first checks its map, then reads the file through LoadWWW, stores the
 * asset, and calls Unload(false) so the bundle is released while the loaded assets stay usable.
 * path must be set before any loader runs, because every file name is built as path plus a
 * subfolder and an extension. AnimationCallBack stores callbacks that a caller registers and that
 * run when its public methods are called.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public static class ABLoader
{

    /// <summary>
    /// AB包下载资源路径
    /// </summary>
    public static string path;
    /// <summary>
    /// 标识，资源路径下，AB包标识文件的路径
    /// </summary>
    public static string assetpath;
    /// <summary>
    /// 用来AB包下载好之后，移动到默认路径
    /// </summary>
    public static string ExportPath;

    public static GameObject LoadModel(this MonoBehaviour mono, string name)
    {
        // A name that failed before stays mapped to null, so the file is not read again and the
        // cached null is returned.
        if (!AssetBundleManager.modelMap.ContainsKey(name))
        {
            // For name "1001" this reads path + "model/1001.a_mod"; only the first GameObject in
            // the bundle is kept.
            AssetBundle ab = LoadWWW(path + "model/" + name + ".a_mod");
            if (ab == null)
            {
                AssetBundleManager.modelMap.Add(name, null);
                Debug.Log(name);
                return null;
            }
            AssetBundleManager.modelMap.Add(name, ab.LoadAllAssets<GameObject>()[0]);
            ab.Unload(false);
        }
        return AssetBundleManager.modelMap[name];
    }

    public static GameObject LoadRoomModel(this MonoBehaviour mono, string name)
    {
        // Same flow as LoadModel, but the result is cached in RoommodelMap, which
        // DeleteSprite(spriteType.RoomItem) clears.
        if (!AssetBundleManager.RoommodelMap.ContainsKey(name))
        {
            AssetBundle ab = LoadWWW(path + "model/" + name + ".a_mod");
            if (ab == null)
            {
                AssetBundleManager.RoommodelMap.Add(name, null);
                Debug.Log(name);
                return null;
            }
            AssetBundleManager.RoommodelMap.Add(name, ab.LoadAllAssets<GameObject>()[0]);
            ab.Unload(false);
        }
        return AssetBundleManager.RoommodelMap[name];
    }

    public static Texture2D LoadTexure2D(this MonoBehaviour mono, string name)
    {
        if (!AssetBundleManager.texture2DMap.ContainsKey(name))
        {
            AssetBundle ab = LoadWWW(path + "tex/" + name + ".a_tex");
            if (ab == null)
            {
                AssetBundleManager.texture2DMap.Add(name, null);
                Debug.Log(name);
                return null;
            }
            AssetBundleManager.texture2DMap.Add(name, ab.LoadAllAssets<Texture2D>()[0]);
            ab.Unload(false);
        }
        return AssetBundleManager.texture2DMap[name];
    }

    public static void LoadSceneModel(this MonoBehaviour mono, string name)
    {
        // This method does no cache check. Every GameObject in the bundle is added under its
        // lower-cased name, and Dictionary.Add throws if that name is already in modelMap, so each
        // bundle should be loaded only once.
        AssetBundle ab = LoadWWW(path + "model/" + name + ".a_mod");
        if (ab == null)
            return;
        GameObject[] gs = ab.LoadAllAssets<GameObject>();
        for (int i = 0; i < gs.Length; i++)
        {
            AssetBundleManager.modelMap.Add(gs[i].name.ToLower(), gs[i]);
        }
        ab.Unload(false);
    }

    public static AudioClip LoadFx(this MonoBehaviour mono, string name)
    {
        // Unlike the other loaders, a missing file caches nothing, so the file check runs again on
        // every call.
        if (!AssetBundleManager.audioMap.ContainsKey(name))
        {
            AssetBundle ab = LoadWWW(path + "fx/" + name + ".a_fx");
            if (ab == null)
                return null;
            AssetBundleManager.audioMap.Add(name, ab.LoadAllAssets<AudioClip>()[0]);
            ab.Unload(false);
        }

        return AssetBundleManager.audioMap[name];
    }

    public static Sprite LoadSprite(this MonoBehaviour mono, spriteType type, string name)
    {

        // The empty inner map is added before loading. A missing bundle, or a type with no case
        // below, therefore leaves it empty, and later calls return null without retrying until
        // DeleteSprite removes the type.
        if (!AssetBundleManager.spriteMap.ContainsKey(type))
        {
            AssetBundleManager.spriteMap.Add(type, new Dictionary<string, Sprite>());
            switch (type)
            {
                case spriteType.Head:
                    AssetBundle ab = LoadWWW(path + "sprite/head.a_sp");
                    AddSprite(type, ab);
                    break;
                case spriteType.Item:
                    ab = LoadWWW(path + "sprite/item.a_sp");
                    AddSprite(type, ab);
                    break;
                case spriteType.RoomItem:
                    ab = LoadWWW(path + "sprite/roomitem.a_sp");
                    AddSprite(type, ab);
                    break;
                case spriteType.Name:
                    ab = LoadWWW(path + "sprite/name.a_sp");
                    AddSprite(type, ab);
                    break;
                case spriteType.Music:
                    ab = LoadWWW(path + "sprite/music.a_sp");
                    AddSprite(type, ab);
                    break;
            }
        }
        if (!AssetBundleManager.spriteMap[type].ContainsKey(name))
            return null;
        return AssetBundleManager.spriteMap[type][name];
    }

    public static AssetBundle LoadWWW(string url)
    {
        // Returns null when the file is absent; otherwise the whole file is read into memory and
        // the bundle is created synchronously.
        if (!FileUtils.Exists(url))
            return null;
        return AssetBundle.CreateFromMemoryImmediate(FileUtils.ReadAllBytes(url)) ;
    }


    public static void AddSprite(spriteType type, AssetBundle ab)
    {
        if (ab == null)
            return;
        // Sprites are keyed by asset name, and two sprites with the same name make Dictionary.Add
        // throw.
        foreach (Sprite s in ab.LoadAllAssets<Sprite>())
        {
            AssetBundleManager.spriteMap[type].Add(s.name, s);

        }
        ab.Unload(false);
    }

    public static void SetSprite(this Image img, Sprite sp)
    {
        // Assignment is skipped only when both sprites are non-null and share a name; a null
        // sprite always clears the image.
        if (sp != null)
            if (img.sprite != null)
                if (img.sprite.name.Equals(sp.name))
                    return;
        img.sprite = sp;
    }

    public static void SetSprite(this SpriteRenderer img, Sprite sp)
    {
        img.sprite = sp;
        if (sp != null)
        {
            // The material's main texture follows the sprite's texture; when the sprite is null,
            // the material is left unchanged.
            img.material.mainTexture = sp.texture;
        }
    }
}

public class AnimationCallBack:MonoBehaviour {
    private CallBack<object> callback;
    private CallBack callback2;
    object value;
    [SerializeField]
    private bool DestroyEnd;
    /// <summary>
    /// value is stored here and passed back to callback when AnimotionCB runs.
    /// </summary>
    public void Open(CallBack<object> callback,object value=null) {
        this.callback = callback;
        this.value = value;
    }
    public void AnimotionCB() {
        if (callback != null)
            callback(value);
        // DestroyEnd is set in the inspector; when it is true, the whole GameObject is destroyed
        // after the callback.
        if (DestroyEnd)
            UnityEngine.Object.Destroy(this.gameObject);
    }
    public void OpenCB2(CallBack callback)
    {
        this.callback2 = callback;
    }
    public void AnimationCB2()
    {
        if (callback2 != null)
            callback2();
    }
}
