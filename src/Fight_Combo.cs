/*
 * Keeps a combo counter. Each Open adds one hit, shows the count, keeps the display up for two
 * more seconds, reports combo tasks and adds a growing bonus to FightState's score. Close ends the
 * combo unless a shield absorbs the break or FightType is 5; passing reset forces the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fight_Combo : MonoBehaviour {
    [SerializeField]
    private GameObject child;
    [SerializeField]
    private Animator at;
    [SerializeField]
    private Text number;
    [SerializeField]
    private AnimationCallBack lose;
    /// <summary>
    /// Time.time deadline after which later() hides the counter.
    /// </summary>
    private float time;
    private int num;
    private int point;

    public void Open()
    {
        if (child.activeSelf)
        {
            time = Time.time + 2;
            num++;
            number.text = num.ToString();
            at.SetTrigger("shake");
        }
        else
        {
            lose.gameObject.SetActive(false);
            num++;
            time = Time.time + 2;
            number.text = num.ToString();
            child.SetActive(true);
            StartCoroutine(later());
        }
        MissionManager.instance.CheckTasks(TaskType.ComboContinue, 1, -1);
        MissionManager.instance.CheckTasks(TaskType.Combo, num, -1);
        // point accumulates across the combo, so each hit awards more than the last. With hard at
        // 1, each hit adds 2, giving awards of 2, 4, 6 and so on.
        point += (int)(2.2f * GameItemRule.hard);
        FightState.instance.UpdateGamePoint(point, true);
        Fight_UI.instance.ItemGet(point, 1);
    }

    public void Close(bool reset = false)
    {
        // A running combo with shields left spends one shield and keeps num and point. The item
        // effect is closed when the shields reach zero.
        if (!reset && num > 0 && FightState.instance.lianji_shield > 0)
        {
            FightState.instance.lianji_shield--;
            Fight_Tip.instance.Open(5, string.Empty);
            if(FightState.instance.lianji_shield == 0)
            {
                PlayerController_Fight.instance.itemeffect.Close(GameItemType.Lianji);
            }
            return;
        }
        if(!reset && GameCache.FightType== 5)
        {
            return;
        }
        point = 0;

        // The break animation plays only when a combo of at least one hit is broken; cb hides it
        // again when the animation calls back.
        if(!reset && num > 0)
        {
            lose.Open(cb, null);
            lose.gameObject.SetActive(true);
        }
        num = 0;
        // Stops later() so that an old deadline cannot hide the next combo.
        StopAllCoroutines();
        child.SetActive(false);
    }
    private void cb(object value)
    {
        lose.gameObject.SetActive(false);
    }

    /// <summary>
    /// Polls every frame until the deadline passes. Open on a visible counter only extends time and
    /// does not start a second coroutine.
    /// </summary>
    private IEnumerator later()
    {
        at.SetTrigger("shake");
        while (true)
        {
            if(Time.time > time)
            {
                child.SetActive(false);
                yield break;
            }
            yield return 0;
        }
    }
}
