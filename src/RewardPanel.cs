/*
 * Result panel that registers itself as a static instance and hides itself when clicked outside a
 * fixed screen area.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 结算界面展示
/// </summary>
public class RewardPanel : MonoBehaviour, IPointerClickHandler
{
    public static RewardPanel instance;
    /// <summary>
    /// 结算的蘑菇
    /// </summary>
    [SerializeField]
    public Image mogu;
    /// <summary>
    /// 结算的积分
    /// </summary>
    [SerializeField]
    public Image jingbi;
    /// <summary>
    /// 结算的个数
    /// </summary>
    [SerializeField]
    public Text num;
    /// <summary>
    /// 结算的名次界面
    /// </summary>
    public Rank rank;
    /// <summary>
    /// 结算的头像 
    /// </summary>
    public Image Head;
    void Awake()
    {
        instance = this;
        
    }
    void Start()
    {
    }

    void Update()
    {

    }
    /// <summary>
    /// 锁定界面的区域
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Ignores clicks that end a drag.
        if (eventData.dragging)
        {
            return;
        }
        Debug.Log(eventData.position);
        // The position is in screen pixels, so the box x 83–470, y 321–617 (bounds excluded) is
        // fixed regardless of resolution. Clicks inside do nothing; clicks elsewhere hide the
        // panel.
        if (eventData.position.y > 321 && eventData.position.y< 617 && eventData.position.x > 83 && eventData.position.x <470)
        {

        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        instance = null;
    }
}
