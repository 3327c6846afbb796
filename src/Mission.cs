/*
 * Tracks a player's progress on one task from GameData.taskMap. A Mission is built either from a
 * saved progress number or from a completion flag. CheckOwn then recounts tasks that depend on the
 * inventory, using GameCache. Gameplay events go through Check, which adds to or sets Count by
 * task type. Check stores any increase under "Mission_Id_" plus the task id through LocalServer,
 * reports it through the change callback, and reports completion once through the over callback.
 * Complete becomes true when Count reaches task.number, and no shown member sets it back to false.
 */
using System;
using UnityEngine;

/// <summary>
/// 任务信息
/// </summary>
public class Mission : IComparable<Mission>
{
    /// <summary>
    /// Stays null when the first constructor is given an id that is not in GameData.taskMap.
    /// </summary>
    public Task task;
    public int Count;
    /// <summary>
    /// 任务类型
    /// </summary>
    public TaskType taskType;
    public bool Complete;
    public Mission(int id, int number)
    {
        try
        {
            // An unknown id returns early, leaving task null and Count zero. Any exception is only
            // logged, so a partly built Mission still comes back to the caller.
            if (!GameData.taskMap.ContainsKey(id))
                return;
                task = GameData.taskMap[id];
                taskType = (TaskType)task.typeT;
                Count = number;
            // For ownership task types, CheckOwn replaces the saved number with a fresh inventory
            // count; for other types the saved number stays.
            CheckOwn();
            if (Count >= task.number)
                Complete = true;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    public Mission(int id, bool IsComplete)
    {
        // Unlike the other constructor, an unknown id throws here. Count starts from task.num and
        // CheckOwn may recount it. Complete comes from the caller, and only CheckOwn can raise it.
        task = GameData.taskMap[id];
        taskType = (TaskType)task.typeT;
        Complete = IsComplete;
        Count = task.num;
        CheckOwn();
    }

    public void Clear()
    {
        if (Complete)
            return;
        // Only an incomplete task whose task.count is 1 is reset. The value stored through
        // LocalServer is not touched here.
        if (task.count != 1)
            return;

        Count = 0;
    }

    /// <summary>
    /// 确认背包里是否有相关物品
    /// </summary>
    public void CheckOwn()
    {
        switch (taskType)
        {
            case TaskType.OwnCoat:
                Count = 0;
                // Each id in suitWing whose goods entry is Tops adds one. Ids missing from
                // GameData.goods are skipped, and a repeated id is counted each time.
                for (int i = 0; i < GameCache.suitWing.Count; i++)
                {
                    if (GameData.goods.ContainsKey(GameCache.suitWing[i]))
                    {
                        if (GameData.goods[GameCache.suitWing[i]].type == (int)SuitType.Tops)
                        {
                            Count++;
                        }
                    }
                }
                break;
            case TaskType.OwnItem:
                switch (task.tId)
                {
                    case (int)Tool.GoodsID.piece:
                        Count = GameCache.user.Note;
                        break;
                    case (int)Tool.GoodsID.candy:
                        Count = GameCache.user.Candy;
                        break;
                    default:
                        // If the item is absent, Count keeps its previous value, such as the
                        // number passed to the first constructor, instead of dropping to zero.
                        if (GameCache.items.ContainsKey(task.tId))
                        {
                            Count = GameCache.items[task.tId].Count;
                        }
                        break;
                }
                break;
            case TaskType.OwnMusic:
                Count = 0;
                // Counts distinct item ids whose code is music; the stack size of each item is
                // ignored.
                foreach (var item in GameCache.items.Keys)
                {
                    if (Tool.GetCode(item) == ItemCode.music)
                    {
                        Count++;
                    }
                }
                break;
            case TaskType.OwnWing:
                Count = 0;
                for (int i = 0; i < GameCache.suitWing.Count; i++)
                {
                    if (GameData.goods.ContainsKey(GameCache.suitWing[i]))
                    {
                        if (GameData.goods[GameCache.suitWing[i]].type == (int)SuitType.Wing)
                        {
                            Count++;
                        }
                    }
                }
                break;
            default:
                break;
        }
        if (Count >= task.number)
            Complete = true;
    }
    public void Check(int number, int conditionId, CallBack<Mission> changeCB, CallBack<Mission> overCB)
    {
        if (Complete)
            return;

        //记录当前次数
        int currentCount = Count;

        switch (taskType)
        {
            case TaskType.Run: //跑酷任务
                Count += number;
                break;
            case TaskType.Collect: //收集任务
                if (task.tId == 5)//5表示收集音符任务类型名称
                {
                    if (conditionId != (int)Tool.GoodsID.piece && conditionId != (int)Tool.GoodsID.candy)
                    {
                        Count += number;
                    }
                }
                else if (task.tId == conditionId)
                {//conditionId物品ID 
                    Count += number;
                }
                break;
            case TaskType.Buy://购买任务
                if (task.tId == 5)//5表示购买音符
                {
                    Count += number;
                }
                else if (task.tId == conditionId)
                {//conditionId物品ID
                    Count += number;
                }
                break;
            // Friend and combo counts are absolute values, not increments; a smaller combo
            // leaves the larger Count.
            case TaskType.AddFirend: //添加好友
                Count = number;
                break;
            case TaskType.TavernGetItem://酒馆获得物品
                if (task.tId == conditionId)
                {//conditionId物品ID
                    Count += number;
                }
                break;
            case TaskType.PVP:
                if (task.tId == 6 && conditionId == 3) //PVP开启次数
                {
                    Count += number;
                }
                else if (task.tId == 7 && conditionId == 4)
                {  //PVP完成次数 
                    Count += number;
                }
                break;
            case TaskType.Combo:
                Count = Mathf.Max(Count, number);
                break;
            default:
                //只有conditionId(物品ID）匹配完成的任务才是要的任务
                if (task.tId == conditionId)
                {
                    Count += number;
                }
                break;
        }

        if (!Complete)
        {
            // Saving and the change callback happen only when Count rose. An AddFirend number
            // below the old Count lowers Count with neither. Example: on a Run task with
            // task.number 5, Count 3 plus number 2 gives 5, so 5 is saved, changeCB fires, then
            // Complete is set and overCB fires.
            if (currentCount < Count)
            {
                LocalServer.Instance.SetInt("Mission_Id_" + task.id, Count);
                changeCB(this);
            }
            if (Count >= task.number)
            {
                Complete = true;
                overCB(this);
            }
        }
    }
    /// <summary>
    /// Orders by ascending task id.
    /// </summary>
    public int CompareTo(Mission other)
    {
        // Example: this id 3 and other id 7 give -1, so id 3 sorts first.
        if (other.task.id == task.id)
            return 0;
        if (other.task.id < task.id)
            return 1;
        else
            return -1;
    }
}
