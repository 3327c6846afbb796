/*
 * Builds the scene's lightmap array on Start from textures loaded by ABLoader, then instantiates a
 * model at the origin with unit scale.
 */
using UnityEngine;

public class LightMapCheck : MonoBehaviour
{
    private void Start()
    {
        // Slot 0 keeps the scene's first lightmap. Each LightMap entry names textures key+"far"
        // and key+"near" and puts them at index Value, so Values must lie in 1..Count. For
        // example, key "a" with value 1 fills slot 1 from "afar" and "anear".
        LightmapData[] lightmaps = new LightmapData[AssetBundleManager.LightMap.Count + 1];
        lightmaps[0] = LightmapSettings.lightmaps[0];
        
        foreach (var item in AssetBundleManager.LightMap)
        {
            LightmapData lightmap = new LightmapData();
            lightmap.lightmapFar = ABLoader.LoadTexure2D(this, item.Key + "far");
            lightmap.lightmapNear = ABLoader.LoadTexure2D(this, item.Key + "near");
            lightmaps[item.Value] = lightmap;
        }
        LightmapSettings.lightmaps = lightmaps;
        GameObject go = Instantiate(ABLoader.LoadModel(this,string.Empty));
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
