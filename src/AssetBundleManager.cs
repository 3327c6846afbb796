/*
 * Holds the static caches that ABLoader fills, and clears parts of them between game sessions.
 * DeleteSprite drops a sprite group so that LoadSprite reloads it. RunClear evicts cached clothing
 * and wing models the player is not wearing, then asks Unity to free unreferenced assets.
 */
using System.Collections.Generic;
using UnityEngine;
using Thinksea;

public class AssetBundleManager{
    /// <summary>
    /// 缓存的事项模型   act_1   act_2_4000
    /// </summary>
    public static Dictionary<string, GameObject> modelMap = new Dictionary<string, GameObject>();
    /// <summary>
    /// 缓存图标（名称，价格）
    /// </summary>
    public static Dictionary<spriteType, Dictionary<string, Sprite>> spriteMap = new Dictionary<spriteType, Dictionary<string, Sprite>>();
    /// <summary>
    /// 音效
    /// </summary>
    public static Dictionary<string, AudioClip> audioMap = new Dictionary<string, AudioClip>();

    /// <summary>
    ///  小屋模型map
    /// </summary>
    public static Dictionary<string, GameObject> RoommodelMap = new Dictionary<string, GameObject>();

    /// <summary>
    /// 缓存立绘
    /// </summary>
    public static Dictionary<string, Texture2D> texture2DMap = new Dictionary<string, Texture2D>();
    /// <summary>
    /// 表名亮灯数据
    /// </summary>
    public static Dictionary<string, int> LightMap = new Dictionary<string, int>();

    /// <summary>
    /// Removing the group means the next LoadSprite call for this type reads its bundle again; room
    /// sprites and room models are dropped together.
    /// </summary>
    public static void DeleteSprite(spriteType type)
    {
        if (spriteMap.ContainsKey(type))
            spriteMap.Remove(type);
        if (type == spriteType.RoomItem)
            RoommodelMap.Clear();
    }

    /// <summary>
    /// 进入或返回游戏时执行
    /// </summary>
    public static void RunClear()
    {
        // Any exception, such as a null user or a role missing from GameCache.roles, ends the loop
        // silently, yet UnloadUnusedAssets still runs afterward.
        try
        {
            DeleteSprite(spriteType.Music);
            // Wings (type 2) are keyed by id, the same key LoadModels uses. Clothing (type 1) uses
            // "act_<roleId>_<id>", so role 2 with id 4000 gives "act_2_4000". The equipped wing
            // and the current role's current suit are kept.
            foreach (Clothesandwing model in GameData.goods.Values)
            {
                if (model.type == 2)
                {
                    if (model.id == GameCache.user.wing)
                        continue;
                    if (!modelMap.ContainsKey(model.id.ToString()))
                        continue;
                    modelMap.Remove(model.id.ToString());
                }
                else if (model.type == 1)
                {
                    if (model.roleId == GameCache.user.role && model.id == GameCache.roles[GameCache.user.role].suit)
                        continue;
                    string suitKey = "act_" + model.roleId + "_" + model.id;
                    if (!modelMap.ContainsKey(suitKey))
                        continue;
                    modelMap.Remove(suitKey);
                }
            }
        }
        catch (System.Exception)
        { }
        // Runs after eviction so that models removed from the maps can be freed if nothing else
        // still references them.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 在游戏界面执行，用于独立卸载包
    /// </summary>
    public static void RunOver()
    {
        try
        {
        }
        catch (System.Exception)
        {
        }
    }
}
