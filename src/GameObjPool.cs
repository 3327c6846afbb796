using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grids of a list. A reusing pool hides what Destory is given and hands it out again for the
/// same prefab; with reuse false (a list of several prefabs) Destory destroys and Create always
/// instantiates.
/// </summary>
public class GameObjPool
{
    private bool reuse;
    private Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private List<GameObject> free = new List<GameObject>();

    public GameObjPool(bool reuse = true)
    {
        this.reuse = reuse;
    }

    public GameObject Create(GameObject prefab, Transform parent = null)
    {
        GameObject go = null;
        if (reuse)
        {
            free.RemoveAll(x => x == null);
            go = free.Find(x => prefabOf[x] == prefab);
        }
        if (go != null)
        {
            free.Remove(go);
            go.SetActive(true);
        }
        else
        {
            go = (GameObject)Object.Instantiate(prefab);
            prefabOf[go] = prefab;
        }
        go.transform.SetParent(parent);
        return go;
    }

    public void Destory(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (reuse && prefabOf.ContainsKey(go))
        {
            go.SetActive(false);
            if (!free.Contains(go))
            {
                free.Add(go);
            }
        }
        else
        {
            Object.Destroy(go);
        }
    }
}
