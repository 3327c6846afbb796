/*
 * Forwards in-run collection, running and revive events to MissionManager.CheckTasks as task
 * progress. Awake publishes the component as the static instance, so callers such as GameItem.hit
 * need it awake first. Note and candy amounts are reported under fixed item codes, and other items
 * under their own id.
 */
using UnityEngine;
/// <summary>
/// Settlement
/// </summary>
public class GameRecord : MonoBehaviour
{
    public static GameRecord instance;
    [SerializeField]
    private float runDis;
    [SerializeField]
    private int GetItemCount;
    [SerializeField]
    private int Note;
    [SerializeField]
    private int Candy;
    [SerializeField]
    private int resurTime;//复活次数
    private int lastUseItemId = -1;
    private int lastItemId = -1;
    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {

    }

    /// <summary>
    /// 获取道具
    /// </summary>
    /// <param name="code"></param>
    public void GetItem(int code)
    {
        MissionManager.instance.CheckTasks(TaskType.Collect, 1, code);
    }
    /// <summary>
    /// 获取音符
    /// </summary>
    /// <param name="value"></param>
    public void UpNote(int value)
    {
        MissionManager.instance.CheckTasks(TaskType.Collect, value, 30007);
    }
    /// <summary>
    /// 获取糖果
    /// </summary>
    /// <param name="value"></param>
    public void UpCandy(int value)
    {
        MissionManager.instance.CheckTasks(TaskType.Collect, value, 30008);
    }
    /// <summary>
    /// 奔跑距离
    /// </summary>
    /// <param name="value"></param>
    public void UpRunDis(float value)
    {
        // Distance builds up and is reported only once it exceeds 100, as a truncated integer, and
        // then resets. For example, 60 then 50 gives 110, which is reported, leaving 0.
        runDis += value;
        if (runDis > 100)
        {
            MissionManager.instance.CheckTasks(TaskType.Run, (int)runDis, -1);
            runDis = 0;
        }
    }
    /// <summary>
    /// 每场战斗使用复活道具（不含首次赠送的复活道具)
    /// </summary>
    public void UpResurTime()
    {//不含首次赠送的1个复活道具
        MissionManager.instance.CheckTasks(TaskType.ReSurgence, 1, -1);
    }
}
