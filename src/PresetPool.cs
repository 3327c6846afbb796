/*
 * Pre-instantiates obstacle models for the current scene and lends them out by obstacle id.
 * CreatePre installs lightmaps, builds a fixed number of copies per obstacle type and reports
 * loading progress up to 90, yielding a frame every CreatePerFram objects. IsReady turns true when
 * it finishes. GetObj rotates each id's list like a queue and creates an extra copy when the front
 * one is still in use. Clear and resetAll release copies back to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PresetPool : MonoBehaviour {
    public static PresetPool instance;
    public int CreatePerFram;
    int createindex = 0;
    /// <summary>
    /// Each read increments the counter and wraps it to 0 on reaching CreatePerFram. With 3, reads
    /// return 1, 2, 0, 1, 2, 0, so a yield happens on every third object.
    /// </summary>
    public int Createindex { get { createindex++; if (createindex == CreatePerFram) { createindex = 0; } return createindex; } }
    [HideInInspector]
    public bool IsReady;
    private Dictionary<int, List<PresetObjet>> PresetObjMap;
    private List<Material> materials;
    private List<Renderer> renders;
    private System.Random random = new System.Random();
    /// <summary>
    /// Floor ids whose first copy has already received the main lightmap setup.
    /// </summary>
    private List<int> floors = new List<int>();
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    void Start () 
	{
        // Values below 2 become 3.
        if (CreatePerFram < 2)
        {
            CreatePerFram = 3;
        }
        PresetObjMap = new Dictionary<int, List<PresetObjet>>();
		StartCoroutine (CreatePre ());
	}

	IEnumerator CreatePre()
	{
        // Slot 0 keeps the scene's current first lightmap. Each bundle entry fills the slot given
        // by its value, using textures named by its key plus "far" and "near".
        LightmapData[] lightmaps=new LightmapData[AssetBundleManager.LightMap.Count+1];
        lightmaps[0]=LightmapSettings.lightmaps[0];
        foreach (KeyValuePair<string, int> item in AssetBundleManager.LightMap)
        {
            LightmapData data=new LightmapData();
            data.lightmapFar =ABLoader.LoadTexure2D(this,item.Key+"far");
            data.lightmapNear = ABLoader.LoadTexure2D(this, item.Key + "near");
            lightmaps[item.Value] = data;
        }
        LightmapSettings.lightmaps = lightmaps;
        materials = new List<Material>();
        renders = new List<Renderer>();
		List<int> ids = GameData.GetPresetIDs (GameData.scencId);
		yield return 0;
		int total = 0;
		int created = 0;
		// The expected total sets how many copies each type gets: type 2 gets 1, type 5 gets 30,
		// type 3 gets 4, and any other type gets 2. For example, one type 2 and one type 3
		// obstacle total 5, so the first copy reports 18.
		for(int j = 0;j<ids.Count;j++)
		{
			if (GameData.obstacleMap.ContainsKey(ids[j]))
				total += GameData.obstacleMap [ids [j]].type == 2 ? 1 : GameData.obstacleMap [ids [j]].type ==5?30:GameData.obstacleMap[ids[j]].type == 3 ? 4 : 2;
		}
		for (int i = 0; i < ids.Count; i++) {
			// Ids without obstacle data are logged and skipped. Those ids were not counted in the
			// total.
			if(!GameData.obstacleMap.ContainsKey(ids[i]))
			{
				Debug.Log(ids[i]);
				continue;
			}
			Obstacle obj = GameData.obstacleMap [ids [i]];
			GameObject item=ABLoader.LoadModel(this,obj.modelname);
            if (item == null) { TimeTick.instance.DEBUG("没有该模型" + obj.modelname); continue; }
			GameObject gameObj = (GameObject)Instantiate(item);
            if (gameObj)
            {
                created++;
                FightState.instance.LoadProcess = (float)created / total * 90;
                // Dictionary.Add throws if an id appears twice in ids.
                PresetObjMap.Add(obj.id, new List<PresetObjet>());
                PresetObjMap[obj.id].Add(CheckFirst(obj, gameObj));
                if (Createindex == 0)
                {
                    FightState.instance.LoadProcess = (float)created / total * 90;
                    yield return 0;
                }
                int num = 0;
                if (obj.type == 2) num = 1; else if (obj.type == 5) num = 30; else if (obj.type == 3) num = 4; else { num = 2; }
                for (int j = 0; j < num - 1; j++)
                {
                    GameObject gameObj2 = (GameObject)Instantiate(item);
                    PresetObjMap[obj.id].Add(CheckFirst(obj, gameObj2));
                    created++;
                    if (Createindex == 0)
                    {
                        FightState.instance.LoadProcess =(float)created / total * 90;
                        yield return 0;
                    }
                }
            }
		}
		// Set directly, so progress ends at 90 even when skipped models kept created below total.
		FightState.instance.LoadProcess = 90;
		IsReady = true;
	}

	//获取预制对象
	public PresetObjet GetObj(int id, PresetObjet parent) {
		// The returned object is taken from the front of the list and moved to the back, so the
		// front holds the longest-idle copy. If the list is empty or its front is still in use, a
		// new copy is inserted at the front first. For example, with copies A and B both in use, a
		// new C is created and returned, leaving A, B, C.
		Obstacle obj = GameData.obstacleMap [id];
		if (!PresetObjMap.ContainsKey (id)) {
			PresetObjMap.Add (id, new List<PresetObjet> ());
		}
		if (PresetObjMap [id].Count == 0) {
			if (!GameData.obstacleMap.ContainsKey (id))
				return null;
			GameObject item=ABLoader.LoadModel(this,GameData.obstacleMap[id].modelname);
            if (item == null) { TimeTick.instance.DEBUG("没有该模型" + GameData.obstacleMap[id].modelname,true); return null; }
			item = (GameObject)Instantiate (item);
			PresetObjMap [id].Add (CheckFirst (obj, item));
		} else if (PresetObjMap [id] [0].IsUsing) {
			GameObject item=ABLoader.LoadModel(this,GameData.obstacleMap[id].modelname);
            if (item == null) { TimeTick.instance.DEBUG("没有该模型" + GameData.obstacleMap[id].modelname,true); return null; }
			item = (GameObject)Instantiate (item);
			PresetObjMap [id].Insert(0,CheckFirst (obj, item));
		}
		PresetObjet result = PresetObjMap [id][0];
		PresetObjMap [id].RemoveAt (0);
		PresetObjMap [id].Add (result);
		result.IsUsing = true;
		return result;
	}
	public void resetAll()
	{
		foreach(List<PresetObjet> presetlist in PresetObjMap.Values)
		{
			for(int i = 0 ;i < presetlist.Count;i++)
			{presetlist[i].IsUsing = false;}
		}
	}
	//回收预制对象
	public void Clear(int id ) {
		// Releases every copy of this id, not just one.
		if (PresetObjMap.ContainsKey (id)) {
			for (int j = 0; j < PresetObjMap [id].Count; j++)
				PresetObjMap [id] [j].IsUsing = false;
		}
	}
    //首次加载
	private PresetObjet CheckFirst(Obstacle item, GameObject go)
	{
		if (item == null || go == null)
			return null;
		// Floors, type 3, share lightmaps. Only the first copy ever made of each floor id calls
		// Init(true), and later copies, including ones GetObj creates, call Init(false).
		if (item.type == 3) {
			LightMapSet lightSc=go.GetComponent<LightMapSet>();
				if(!floors.Contains(item.id))
				{
                    if (lightSc)
                    {
                        lightSc.Init(true);
                    }
					floors.Add(item.id);
				}
				else
				{
                    if (lightSc)
                    {
                        lightSc.Init(false);
                    }
				}
		}

		PresetObjet result = new PresetObjet (go.transform);
		result.itemSc = go.GetComponent<GameItem>();
		return result;
	}
    /// <summary>
    /// Lists the shared material name of the first LightMapSet renderer for each pooled copy of the
    /// fixed id. The indexer throws if that id is absent.
    /// </summary>
    public string test()
    {
        string str = string.Empty;
        foreach (PresetObjet item in PresetObjMap[32051])
        {
            str=str+ item.transform.GetComponent<LightMapSet>().renders[0].sharedMaterial.name+"   ";
        }
        return str;
    }
}
