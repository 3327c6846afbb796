/*
 * Shows a sprite centered in the given parent at the sprite's own pixel size, plays the
 * AnimationCallBack, and destroys its own GameObject when Over is called back.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipImage : MonoBehaviour
{
    [SerializeField]
    private AnimationCallBack ac;
    [SerializeField]
    private Image icon;

    public void Open(Sprite sp,Transform parent)
    {
        icon.sprite = sp;
        transform.SetParent(parent);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        icon.GetComponent<RectTransform>().sizeDelta = sp.rect.size;
        gameObject.SetActive(true);
        ac.Open(Over, null);
    }

    private void Over(object value)
    {
        Destroy(gameObject);
    }
}
