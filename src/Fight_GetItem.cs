using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's "got item" popup: the item's icon and how many, shown for ShowTime seconds; another
/// pickup meanwhile shows its own and starts the time again.
/// </summary>
public class Fight_GetItem : MonoBehaviour
{
    public static Fight_GetItem instance;
    const float ShowTime = 1f;
    [SerializeField]
    private GameObject child;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text count;

    void Awake()
    {
        instance = this;
        child.SetActive(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Open(int itemId, int count)
    {
        icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, itemId.ToString());
        this.count.text = "+" + count;
        child.SetActive(true);
        CancelInvoke("Close");
        Invoke("Close", ShowTime);
    }

    void Close()
    {
        child.SetActive(false);
    }
}
