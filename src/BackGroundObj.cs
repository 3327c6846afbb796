/*
 * Keeps a sky plane at a fixed height and a set distance ahead of a tracked transform along z, and
 * swaps its texture and size per scene. Start and Change both write height, scale and distance, so
 * whichever ran last wins. While the game state is Dead the plane stops following.
 */
using UnityEngine;

public class BackGroundObj : MonoBehaviour
{

    [SerializeField]
    public float dis = 500f;
    public float stardis;
    public float heght = 190f;
    /// <summary>
    /// 只设置天空平面是地形的节点
    /// </summary>
    [SerializeField]
    Renderer sr;
    [SerializeField]
    Transform tar;
    public static BackGroundObj instance;

    // Use this for initialization
    void Start()
    {
        // Keeps the inspector value of dis before Start overwrites it with 560.
        stardis = dis;
        instance = this;
        heght = 190;
        transform.localScale = new Vector3(55, 1, 44);
        dis = 560;
    }

    // Update is called once per frame
    void Update()
    {
        if (FightState.instance.gameState == GameState.Dead)
        {
            return;
        }
        // Example: with tar at z 100 and dis 560, the plane sits at (0, 190, 660).
        transform.position = new Vector3(0, heght, tar.position.z + dis);
    }

    public void Change(int scensId)
    {
        Texture2D originalTexure = ABLoader.LoadTexure2D(this, "scene_"+scensId);
        if (originalTexure != null)
        {
            sr.material.mainTexture = originalTexure;
        }

        if (scensId == 100)
        {
            heght = 1000;
            transform.localScale = new Vector3(200, 1, 200);
            dis = 1300;
        }
        else
        {
            heght = 190;
            transform.localScale = new Vector3(55, 1, 44);
            dis = 560;
        }
    }
}
