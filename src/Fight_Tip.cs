/*
 * Shows short animated tip banners during a run, through a scene singleton. Open or OpenItem
 * activates one of four objects, and that object's AnimationCallBack calls CB with its type number
 * to hide it when the animation ends. The say banner is shared by distance tips and obstacle
 * descriptions, and while one is showing, the other is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_Tip : MonoBehaviour {
    public static Fight_Tip instance;
    [SerializeField]
    private Text say;
    [SerializeField]
    private AnimationCallBack ancbnewPoint;
    [SerializeField]
    private AnimationCallBack ancbSay;
    [SerializeField]
    private AnimationCallBack ancbFriend;
    [SerializeField]
    private AnimationCallBack combo;
    private void Start()
    {
        instance = this;
        // The numbers registered here are the values CB receives, so they must match the cases in
        // both switches.
        ancbnewPoint.Open(CB, 2);
        ancbSay.Open(CB, 3);
        ancbFriend.Open(CB, 4);
        combo.Open(CB, 5);
        ancbSay.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }
    public void Open(int type, string s = "")
    {
        switch (type)
        {
            case 1:
                break;
            case 2:
                ancbnewPoint.gameObject.SetActive(true);
                break;
            case 3:
                // A distance tip that arrives while the say banner is visible is skipped, not
                // queued.
                if (!ancbSay.gameObject.activeSelf)
                {
                    say.text = Tool.GetString("抵达 {0}米 \r加油(*^__^*)", s);
                    ancbSay.gameObject.SetActive(true);
                }
                break;
            case 4:
                ancbFriend.gameObject.SetActive(true);
                break;
            case 5:
                combo.gameObject.SetActive(true);
                break;
        }
    }

    public void OpenItem(int id)
    {
        // Fight types above 2 get no obstacle descriptions. A description of "-1" marks an
        // obstacle that has no tip.
        if (GameCache.FightType > 2)
            return;
        if (ancbSay.gameObject.activeSelf)
            return;
        if (!GameData.obstacleMap.ContainsKey(id))
            return;
        if (GameData.obstacleMap[id].description.Equals("-1"))
            return;
        say.text = GameData.obstacleMap[id].description;
        ancbSay.gameObject.SetActive(true);
    }

    private void CB(object value)
    {
        // Unboxes the number registered in Start, so the value must be an int.
        switch ((int)value)
        {
            case 1:
                break;
            case 2:
                ancbnewPoint.gameObject.SetActive(false);
                break;
            case 3:
                ancbSay.gameObject.SetActive(false);
                break;
            case 4:
                ancbFriend.gameObject.SetActive(false);
                break;
            case 5:
                combo.gameObject.SetActive(false);
                break;
        }
    }
}
