using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies the icon of a picked-up note from where the note was on screen to the HUD's note counter
/// (the ItemMovePoint). Icons are copies of a hidden preset, reused once they land.
/// </summary>
public class ItemFlyManager : MonoBehaviour
{
    public static ItemFlyManager instance;
    /// <summary>
    /// Seconds an icon takes to reach the counter.
    /// </summary>
    const float FlyTime = 0.5f;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private ItemMovePoint point;
    private List<Image> icons = new List<Image>();

    void Awake()
    {
        instance = this;
        icon.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// itemId is the note's obstacle id; its table row names the icon.
    /// </summary>
    public void Opne(Transform from, int itemId)
    {
        Image fly = icons.Find(x => !x.gameObject.activeSelf);
        if (fly == null)
        {
            fly = Instantiate(icon);
            fly.transform.SetParent(transform);
            fly.transform.localScale = Vector3.one;
            icons.Add(fly);
        }
        fly.sprite = ABLoader.LoadSprite(this, spriteType.Item, GameData.obstacleMap[itemId].iconId.ToString());
        fly.gameObject.SetActive(true);
        StartCoroutine(Fly(fly, CameraMove.instance.camera.WorldToScreenPoint(from.position)));
    }

    IEnumerator Fly(Image fly, Vector3 start)
    {
        for (float t = 0; t < FlyTime; t += Time.deltaTime)
        {
            fly.transform.position = Vector3.Lerp(start, point.transform.position, t / FlyTime);
            yield return 0;
        }
        fly.gameObject.SetActive(false);
    }
}
