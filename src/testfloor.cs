/*
 * Lightmap test. Start replaces the scene's lightmaps with one entry built from the far and near
 * textures, then spawns two copies of the prefab, at the origin and 600 units forward, each
 * rotated -90 degrees about X. On each copy, the first renderer listed in LightMapSet is pointed
 * at lightmap 0 with that component's first stored scale/offset. Update writes the texture names
 * and the second copy's root renderer lightmap settings to the text.
 */
using UnityEngine;
using UnityEngine.UI;
public class testfloor : MonoBehaviour {
    public GameObject go;
    public Texture2D far;
    public Texture2D near;
    public Text text;
    GameObject goInstance;
    void Start()
    {
   
        var lightmap = new LightmapData();
        lightmap.lightmapFar = far;
        lightmap.lightmapNear = near;
        LightmapSettings.lightmaps = new LightmapData[] { lightmap };

             goInstance = Instantiate(go);
        goInstance.transform.localScale = Vector3.one;
        goInstance.transform.localPosition = Vector3.zero;
        goInstance.transform.rotation = Quaternion.Euler(Vector3.left * 90f);
        goInstance.GetComponent<LightMapSet>().renders[0].lightmapIndex = 0;
        goInstance.GetComponent<LightMapSet>().renders[0].lightmapScaleOffset =goInstance.GetComponent<LightMapSet>().lightMapScale[0];


        // Overwrites goInstance, so Update only ever inspects this second copy.
        goInstance = Instantiate(go);
        goInstance.transform.localScale = Vector3.one;
        goInstance.transform.localPosition = Vector3.forward * 600f;
        goInstance.transform.rotation = Quaternion.Euler(Vector3.left * 90f);
        goInstance.GetComponent<LightMapSet>().renders[0].lightmapIndex = 0;
        goInstance.GetComponent<LightMapSet>().renders[0].lightmapScaleOffset = goInstance.GetComponent<LightMapSet>().lightMapScale[0];

    }
    void Update()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append(LightmapSettings.lightmaps[0].lightmapFar.name+" "+ LightmapSettings.lightmaps[0].lightmapNear.name);
        sb.Append( " lightmapIndex:    "+ goInstance.GetComponent<Renderer>().lightmapIndex);
        sb.Append(" lightmapScaleOffset:    "+ goInstance.GetComponent<Renderer>().lightmapScaleOffset);
        text.text = sb.ToString();
    }
}
