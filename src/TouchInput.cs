/*
 * Turns a drag on this UI element into one swipe direction stored in FightState.touchState, which
 * the player controller reads and clears. Only the first pressed pointer is tracked, with -100
 * meaning no pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchInput : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private Vector2 downPosition = Vector2.zero;
    private int pointId = -100;
    public float uplimit;
    public float downlimit;
    private float downtime;
    Vector2 StarndUpV2 = new Vector2(0, 1);
    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointId != -100)
        {
            // A second finger is ignored while one is tracked.
            return;
        }
        pointId = eventData.pointerId;
        downPosition = eventData.position;
        downtime = Time.time;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointId != eventData.pointerId)
        {
            return;
        }
        pointId = -100;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (pointId != eventData.pointerId)
        {
            return;
        }
        // Movement shorter than TouchLimit from the press point is not yet a swipe.
        if (Vector2.Distance(eventData.position, downPosition) < GameSetting.instance.TouchLimit)
        {
            return;
        }
        // Vector2.Angle gives 0 to 180 degrees from straight up. For example, with uplimit 45 and
        // downlimit 135, a drag at 30° is Up, one at 150° is Down, and one at 90° is Left or Right
        // by the sign of x.
        float angle = Vector2.Angle(StarndUpV2, eventData.position - downPosition);
        if (angle < uplimit)
        {
            FightState.instance.touchState = TouchState.Up;
        }
        else if (angle > downlimit)
        {
            FightState.instance.touchState = TouchState.Down;
        }
        else if (eventData.position.x - downPosition.x > 0)
        {
            FightState.instance.touchState = TouchState.Right;
        }
        else
        {
            FightState.instance.touchState = TouchState.Left;
        }
        // Clearing the tracked pointer makes each press yield at most one swipe. Later drag and
        // release events of that pointer are then ignored.
        pointId = -100;
    }
}
