/*
 * Start stores this component in the static instance. Open(id) loads the Resources sprite
 * "Sprite/tip_<id>" and, if it exists, spawns the tipimage prefab with that sprite under this
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageShow : MonoBehaviour {
    public static ImageShow instance;

	// Use this for initialization
	void Start () {
        instance = this;
    }
    public void Open(int id)
    {
        Sprite sp = Resources.Load<Sprite>("Sprite/tip_" + id);
        if (sp != null)
        {
            TipImage img = Instantiate<TipImage>(Resources.Load<TipImage>("UIPrefab/tipimage"));
            img.Open(sp, this.transform);
        }
    }
}
