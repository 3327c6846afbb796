using UnityEngine;

public class LightMapCheck : MonoBehaviour
{
    private void Start()
    {
        LightmapData[] tempDatas = new LightmapData[AssetBundleManager.LightMap.Count + 1];
        tempDatas[0] = LightmapSettings.lightmaps[0];
        
        foreach (var item in AssetBundleManager.LightMap)
        {
            LightmapData temp = new LightmapData();
            temp.lightmapFar = ABLoader.LoadTexure2D(this, item.Key + "far");
            temp.lightmapNear = ABLoader.LoadTexure2D(this, item.Key + "near");
            tempDatas[item.Value] = temp;
        }
        LightmapSettings.lightmaps = tempDatas;
        GameObject go = Instantiate(ABLoader.LoadModel(this,string.Empty));
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
