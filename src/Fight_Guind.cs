/*
 * Runs a swipe tutorial over the fight. Open freezes time and shows the arrow for one direction.
 * The pointer handlers follow a single pointer, and OnDrag classifies a drag as up, down, right or
 * left by its angle from straight up. Only a drag in the requested direction is passed to
 * FightState; it hides that arrow and restores time, and other drags are ignored. SetDark starts
 * an animation whose callback, DarkCB, registered in Awake, sets FightType to 1 and loads the main
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Fight_Guind : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
    public static Fight_Guind instance;
    [SerializeField]
    private Animator at;
    [SerializeField]
    private AnimationCallBack acb;
    [SerializeField]
    private GameObject left;
    [SerializeField]
    private GameObject right;
    [SerializeField]
    private GameObject up;
    [SerializeField]
    private GameObject down;
    [SerializeField]
    private GameObject fly;
    public float uplimit;
    public float downlimit;
    private Vector2 downPosition = Vector2.zero;
    private float downtime;
    /// <summary>
    /// -100 means no pointer is being followed. Only the first pointer down is tracked, until it
    /// lifts or completes a drag.
    /// </summary>
    private int pointId = -100;
    private Vector2 StarndUpV2 = new Vector2(0, 1);
    private TouchState touchtype;

    private void Awake()
    {
        instance = this;
        left.SetActive(false);
        right.SetActive(false);
        up.SetActive(false);
        down.SetActive(false);
        acb.Open(DarkCB, null);
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointId != -100)
            return;
        pointId = eventData.pointerId;
        downPosition = eventData.position;
        downtime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointId != eventData.pointerId)
            return;

        pointId = -100;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (pointId != eventData.pointerId)
            return;
        // Drags shorter than TouchLimit are ignored and tracking continues, so a swipe is judged
        // only once it has moved far enough.
        if (Vector2.Distance(eventData.position, downPosition) < GameSetting.instance.TouchLimit)
            return;
        // The angle to straight up is 0–180 with no left or right. For example, with uplimit 45
        // and downlimit 135, a drag at 30° counts as up and one at 150° as down. A drag at 90° is
        // sorted by the sign of its x movement.
        float angle = Vector2.Angle(StarndUpV2, eventData.position - downPosition);
        if (angle < uplimit)
        {
            if (touchtype == TouchState.Up)
            {
                FightState.instance.touchState = TouchState.Up;
                Time.timeScale = 1;
                up.SetActive(false);
                touchtype = TouchState.None;
            }
        }
        else if (angle > downlimit)
        {
            if (touchtype == TouchState.Down)
            {
                FightState.instance.touchState = TouchState.Down;
                down.SetActive(false);
                touchtype = TouchState.None;
                Time.timeScale = 1;
            }
        }
        else if (eventData.position.x - downPosition.x > 0)
        {
            if (touchtype == TouchState.Right)
            {
                FightState.instance.touchState = TouchState.Right;
                right.SetActive(false);
                touchtype = TouchState.None;
                Time.timeScale = 1; 
            }
        }
        else
        {
            if (touchtype == TouchState.Left)
            {
                FightState.instance.touchState = TouchState.Left;
                left.SetActive(false);
                touchtype = TouchState.None;
                Time.timeScale = 1;
            }
        }
        // Any drag past the threshold ends tracking, matching or not, so each press gives one
        // judgement.
        pointId = -100;
    }

    public void Foc()
    {
        gameObject.SetActive(true);
    }
    public void Open(ItemMoveType type)
    {
        // Time stays frozen until the matching swipe. An unlisted type freezes time with no arrow
        // shown.
        Time.timeScale = 0;
        switch (type)
        {
            case ItemMoveType.GuindLeft:
                touchtype = TouchState.Left;
                left.SetActive(true);
                break;
            case ItemMoveType.GuindRight:
                right.SetActive(true);
                touchtype = TouchState.Right;
                break;
            case ItemMoveType.GuindUp:
                up.SetActive(true);
                touchtype = TouchState.Up;
                break;
            case ItemMoveType.GuindDown:
                down.SetActive(true);
                touchtype = TouchState.Down;
                break;
            default:
                break;
        }
    }
    public void cancontrol()
    {
        // With raycasts off on this Image, touches no longer reach the handlers above.
        GetComponent<Image>().raycastTarget = false;
    }
    public void SetDark()
    {
        at.SetTrigger("dark");
    }

    public void DarkCB(object value)
    {
        GameCache.FightType = 1;
        Application.LoadLevel("main");
    }

    public void ShowFly()
    {
        StartCoroutine(later());
    }
    private IEnumerator later()
    {
        // WaitForSeconds runs on scaled time, so it does not complete while timeScale is 0.
        yield return new WaitForSeconds(.5f);
        Time.timeScale = 0;
        fly.SetActive(true);
    }

    public void CloseFly()
    {
        Time.timeScale = 1;
        fly.SetActive(false);
    }
}
