/*
 * One popup in the Fight_Perfect pool. Open marks it in use, sets the sprite and the Animator's
 * ver float, and registers CB with the AnimationCallBack; CB hides the popup and marks it free.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_PerfectChild : MonoBehaviour {
    [SerializeField]
    private Animator at;
    [SerializeField]
    private AnimationCallBack acCB;
    [SerializeField]
    private Sprite[] sps;
    [SerializeField]
    private Image image;
    public bool use;

    public void Open(int index, float ver)
    {
        use = true;
        acCB.Open(CB, null);
        image.sprite = sps[index];
        gameObject.SetActive(true);
        at.SetFloat("ver",ver);
    }
    public void CB(object value)
    {
        use = false;
        gameObject.SetActive(false);
    }
}
