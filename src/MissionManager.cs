using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public static MissionManager instance;
    public List<Mission> AchievementMissions = new List<Mission>();
    public Mission[] DayMissions = new Mission[0];
    public List<int> OverAchievemnets = new List<int>();

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
    }

    public void CheckTasks(TaskType type, int number, int conditionId = -1)
    {
    }

    public void Clear()
    {
    }

    public float GetAchiRate()
    {
        return 0;
    }

    public bool checkAchcom()
    {
        return false;
    }

    public bool chekDaycom()
    {
        return false;
    }

    public void SendToServer(int taskId, CallBack<RewardDTO> cb)
    {
    }
}
