/*
 * Drives a horizontal carousel of UI items. The item nearest the centre is enlarged, shown on a
 * scrollbar and reported through a callback. Open lays out the given objects and turns on wrapping
 * only when there are more than three items. Dragging shifts every item and moves the edge item to
 * the other end so the strip loops; CheckSB then refreshes the focus, and OnEndDrag snaps the
 * nearest item to the centre. Focus reuses the drag path from a coroutine to rotate a chosen item
 * into the middle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// 主角界面的scrollView控制类
/// </summary>
public class ReScroll : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.IBeginDragHandler
{
    [SerializeField]
    Scrollbar sb;
    [SerializeField]
    float weight;//一个元素的宽度
    [SerializeField]
    float space;//标签之间的间隔
    [SerializeField]
    float sizeLarge = 1.5f;

    RectTransform self;
    Vector2 lastV;//最后一次输入的点
    Vector3 moveV;//每一贞的移动向量

    /// <summary>
    /// Kept in on-screen left-to-right order. OnDrag rotates this list as items wrap, while each
    /// item's indxe keeps its original position in the array passed to Open.
    /// </summary>
    List<REChild> childs = new List<REChild>();

    /// <summary>
    /// Only true with more than three children; with it false, Focus, OnDrag, OnBeginDrag and OnEndDrag
    /// return early and nothing scrolls.
    /// </summary>
    bool CheckCicle =false;//是否开启边界检测计算
    /// <summary>
    /// Cleared while a Focus coroutine runs so that a second Focus call is ignored; Open sets it
    /// back after stopping coroutines.
    /// </summary>
    bool control = true;//在协程中是否能打开控制 
    REChild lastFocus;//上次转为焦点的图片
    /// <summary>
    /// 用来从外部传值
    /// </summary>
    CallBack<int> callback;
    //打开界面
    public void Open(GameObject[] gos, CallBack<int> CallBack)
    {
        callback = CallBack;
        // Destroys the objects from the previous Open before taking in the new ones.
        Clear();
        this.StopAllCoroutines();
        control = true;
        if (self == null)
        {
            self = GetComponent<RectTransform>();
        }
        //只有一个子元素则单独放在中心
        if (gos.Length == 1)
        {
            REChild re = new REChild();
            re.rt = gos[0].GetComponent<RectTransform>();
            re.indxe = 0;
            childs.Add(re);
            re.rt.parent = self;
            re.rt.localScale = Vector3.one * sizeLarge;
            re.rt.localRotation = Quaternion.identity;
            childs[childs.Count - 1].rt.localPosition = Vector3.zero;
        }
        else//初始化子元素
        {
            for (int i = 0; i < gos.Length; i++)
            {
                REChild re = new REChild();
                re.rt = gos[i].GetComponent<RectTransform>();
                re.indxe = i;
                childs.Add(re);
                re.rt.SetParent(self);
                re.rt.localScale = Vector3.one;
                re.rt.localRotation = Quaternion.identity;
                if (childs.Count == 1)//第一个子元素单独处理
                {
                    // The first item starts half a width inside the left edge, and each next one
                    // sits one width plus space further right. Example: a view width of 600,
                    // weight 100 and space 20 give x values of -250, -130, -10 and 110.
                    childs[0].rt.localPosition = new Vector3(-self.sizeDelta.x / 2 + weight / 2, 0, 0);
                }
                else
                {
                    childs[childs.Count - 1].rt.localPosition = childs[childs.Count - 2].rt.localPosition + Vector3.right * (weight + space);
                }
            }
            if (childs.Count > 1)
            {
                // Points the scrollbar at the second item, the one that is enlarged below; with
                // five items the value is 1/4 = 0.25.
                sb.value = (float)childs[1].indxe / (childs.Count - 1);
            }
            else
            {
                sb.value = 0;
            }
        }
        if (childs.Count > 3)//如果子元素小于等于3个则无边界
        {

            CheckCicle = true;
            // Starts the focus on the second item, matching the scrollbar value set above.
            lastFocus = childs[1];
            lastFocus.rt.localScale = Vector2.one * sizeLarge;
        }
        else
        {
            CheckCicle = false;
        }

    }

    public void Clear()
    {
        for (int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].rt.gameObject);
        }
        childs.Clear();
        CheckCicle = false;
    }


    /// <summary>
    /// 拖拽输入
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CheckCicle)
        {
            return;
        }
        //屏蔽主角换衣3D小人换衣服动画
        PlayerChild.instance.choose.SetActive(false);
        // Only the horizontal pointer movement since the last event is applied.
        moveV = eventData.position - lastV;
        moveV.y = 0;
        lastV = eventData.position;
        for (int i = 0; i < childs.Count; i++)
        {
            childs[i].rt.localPosition = childs[i].rt.localPosition + moveV;
        }
        //拖拽方向的到达条件
        if (moveV.x > 0)
        {
            // Once the leftmost item passes the left edge while moving right, the rightmost item
            // is placed one step before it so no gap opens. The left-moving case mirrors this, and
            // at most one item wraps per event.
            if (childs[0].rt.localPosition.x > -self.sizeDelta.x / 2)
            {
                REChild re = childs[childs.Count - 1];
                re.rt.localPosition = childs[0].rt.localPosition - Vector3.right * (weight + space);
                childs.RemoveAt(childs.Count - 1);
                childs.Insert(0, re);
            }
        }
        if (moveV.x < 0)
        {
            if (childs[childs.Count - 1].rt.localPosition.x < self.sizeDelta.x / 2)
            {
                REChild re = childs[0];
                re.rt.localPosition = childs[childs.Count - 1].rt.localPosition + Vector3.right * (weight + space);
                childs.RemoveAt(0);
                childs.Add(re);
            }
        }
        //检查滚动条是不是正确
        CheckSB();
    }

    void CheckSB()
    {
        // Picks the item with the smallest absolute x, which is the one nearest the centre; on a
        // tie the earlier item in the list is kept.
        float value = 10000;
        int index = 0;
        for (int i = 0; i < childs.Count; i++)
        {
            if (value > Mathf.Abs(childs[i].rt.localPosition.x))
            {
                index = i;
                value = Mathf.Abs(childs[i].rt.localPosition.x);
            }
        }
        sb.value = (float)childs[index].indxe / (childs.Count - 1);//滚动条跟随

        if (childs[index] != lastFocus)//大小的检查
        {
            if (lastFocus != null)
            {
                lastFocus.rt.localScale = Vector2.one;
            }
            lastFocus = childs[index];
            lastFocus.rt.localScale = Vector2.one * sizeLarge;

            // Fires only when the focus changes, and passes the item's original index rather than
            // its list position.
            if (callback != null)
            {
                callback(lastFocus.indxe);
            }
        }


    }

    /// <summary>
    /// 拖拽结束后使最近节点回到中心
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CheckCicle)
        {
            return;
        }
        REChild re = null;
        float value = 10000;
        for (int i = 0; i < childs.Count; i++)
        {
            if (value > Mathf.Abs(childs[i].rt.localPosition.x))
            {
                re = childs[i];
                value = Mathf.Abs(re.rt.localPosition.x);
            }
        }
        // Shifts all items by the nearest item's offset; for example, an item at x 30 moves
        // everything 30 to the left, putting it at 0.
        moveV.x = -re.rt.localPosition.x;
        for (int i = 0; i < childs.Count; i++)
        {
            childs[i].rt.localPosition = childs[i].rt.localPosition + moveV;
        }
        //主角换衣3D小人换衣服动
        PlayerChild.instance.choose.SetActive(true);
    }
    /// <summary>
    /// 开始拖拽的设置
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CheckCicle)
        {
            return;
        }
        lastV = eventData.position;
    }

    /// <summary>
    /// 外界调用将点击的标签放到中心用的接口
    /// </summary>
    /// <param name="index"></param>
    public void Focus(int index)
    {
        if (index >= childs.Count || !CheckCicle)
        {
            return;
        }
        if (!control)
        {
            return;
        }
        control = false;
        StartCoroutine(later(index));
    }

    IEnumerator later(int index)
    {
        lastV = Vector2.zero;
        UnityEngine.EventSystems.PointerEventData eventdata = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        // The whole loop runs within one frame. Each pass feeds OnDrag a point 20 units further
        // left, which acts as a 20-unit leftward drag, until the requested original index becomes
        // the focus. A final drag of minus that item's x then centres it.
        while (true)
        {
            //此处+-是为了在dragger中判定出拖拽的方向
            eventdata.position += Vector2.left * 20;
            OnDrag(eventdata);
            if (lastFocus.indxe == index)
            {
                lastV = Vector2.zero;
                eventdata.position = -lastFocus.rt.localPosition;
                OnDrag(eventdata);
                break;
            }
        }
        // Waits one frame before allowing another Focus.
        yield return 0;
        control = true;
    }

}
/// <summary>
/// Pairs an item's RectTransform with its index in the array given to Open.
/// </summary>
class REChild
{
    public RectTransform rt;
    public int indxe;
}
