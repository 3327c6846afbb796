using UnityEngine;

/// <summary>
/// On a floor model: its renderers and each one's scale and offset in the lightmap the floor was
/// baked with.
/// </summary>
public class LightMapSet : MonoBehaviour
{
    public Renderer[] renders;
    public Vector4[] lightMapScale;

    /// <summary>
    /// Gives each renderer the lightmap slot PresetPool loaded for this floor (AssetBundleManager.LightMap,
    /// by the floor's model name) and its scale and offset there. Copies made by Instantiate keep no
    /// lightmap settings, so the pool's first copy of a floor (first) and every later one are set
    /// alike. A floor with no lightmap of its own is left as it is.
    /// </summary>
    public void Init(bool first)
    {
        int index;
        if (!AssetBundleManager.LightMap.TryGetValue(name.Replace("(Clone)", ""), out index))
        {
            return;
        }
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].lightmapIndex = index;
            renders[i].lightmapScaleOffset = lightMapScale[i];
        }
    }
}
