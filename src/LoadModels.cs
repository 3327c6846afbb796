/*
 * Preloads the model of every GameData.goods entry by id, then hides the NetWait indicator two
 * frames later.
 */
using UnityEngine;
using System.Collections;

class LoadModels :MonoBehaviour {
    void Start()
    {
        // StartCoroutine runs load up to its first yield immediately, so all models are loaded
        // before Active is called.
        StartCoroutine(load());
        NetWait.Instance.Active();
    }
    IEnumerator load()
    {
        foreach (var goods in GameData.goods.Values)
        {
            this.LoadModel(goods.id.ToString());
        }
        yield return null;
        yield return null;
        NetWait.Instance.DisActive();
    }
}
