/*
 * One slot showing an active item effect. Open loads the item icon, fills the timer image to full
 * and marks the slot in use; Over hides it and frees it. fileimage is public, so its fill can be
 * set from outside.
 */
using UnityEngine;
using UnityEngine.UI;
public class Fight_EffectGrid : MonoBehaviour {
    private bool isUsing;
    public bool IsUsing
    {
        get
        {
            return isUsing;
        }

        set
        {
            isUsing = value;
        }
    }
    [SerializeField]
    public Image fileimage;
    [SerializeField]
    private Image icon;
    public void Open(int iconid)
    {
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, iconid.ToString());
        fileimage.fillAmount = 1.0f;
        IsUsing = true;
        gameObject.SetActive(true);
    }
    public void Over()
    {
        gameObject.SetActive(false);
        IsUsing = false;
    }
}
