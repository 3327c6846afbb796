using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily missions and achievements of the player: built from GameData.taskMap after login, moved
/// by CheckTasks from play, claimed through SendToServer. Lives on the boot scene's TimeTick
/// object, which is kept across scenes.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager instance;
    /// <summary>
    /// Unclaimed achievements, the complete (claimable) ones first, each part in id order.
    /// </summary>
    public List<Mission> AchievementMissions = new List<Mission>();
    /// <summary>
    /// Today's unclaimed daily missions.
    /// </summary>
    public Mission[] DayMissions = new Mission[0];
    /// <summary>
    /// Ids of the claimed achievements, saved under StringConst.Over_Achieve.
    /// </summary>
    public List<int> OverAchievemnets = new List<int>();
    /// <summary>
    /// Ids of the daily missions claimed today, saved under StringConst.Day_Mission_com.
    /// </summary>
    private List<int> dayOver = new List<int>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the missions with the saved progress (StringConst.MissionState + id, written by
    /// Mission.Check). On a day other than the saved StringConst.daymissions day the daily progress
    /// and claims start again; achievements keep theirs.
    /// </summary>
    public void Init()
    {
        string today = TimeTick.GameTime.ToString("yyyy-MM-dd");
        bool newDay = LocalServer.Instance.GetString(StringConst.daymissions) != today;
        if (newDay)
        {
            LocalServer.Instance.SetString(StringConst.daymissions, today);
            LocalServer.Instance.SetModel(StringConst.Day_Mission_com, new int[0]);
        }
        dayOver = new List<int>(LocalServer.Instance.GetModel<int[]>(StringConst.Day_Mission_com) ?? new int[0]);
        OverAchievemnets = new List<int>(LocalServer.Instance.GetModel<int[]>(StringConst.Over_Achieve) ?? new int[0]);
        List<Mission> day = new List<Mission>();
        AchievementMissions = new List<Mission>();
        foreach (Task task in GameData.taskMap.Values)
        {
            if (task.typeO == 1 && newDay)
            {
                LocalServer.Instance.SetInt(StringConst.MissionState + task.id, 0);
            }
            if (dayOver.Contains(task.id) || OverAchievemnets.Contains(task.id))
            {
                continue;
            }
            Mission m = new Mission(task.id, Mathf.Max(0, LocalServer.Instance.GetInt(StringConst.MissionState + task.id)));
            if (task.typeO == 1)
            {
                day.Add(m);
            }
            else
            {
                AchievementMissions.Add(m);
            }
        }
        day.Sort();
        DayMissions = day.ToArray();
        SortAchievements();
    }

    /// <summary>
    /// Claimable achievements first (MissionChild reads [0].Complete).
    /// </summary>
    private void SortAchievements()
    {
        AchievementMissions.Sort();
        List<Mission> open = AchievementMissions.FindAll(m => !m.Complete);
        AchievementMissions.RemoveAll(m => !m.Complete);
        AchievementMissions.AddRange(open);
    }

    public void CheckTasks(TaskType type, int number, int conditionId = -1)
    {
        for (int i = 0; i < DayMissions.Length; i++)
        {
            if (DayMissions[i].taskType == type)
            {
                // Check saves the progress itself; the screens read it when they open.
                DayMissions[i].Check(number, conditionId, m => { }, MissionOver);
            }
        }
        foreach (Mission m in AchievementMissions.ToArray())
        {
            if (m.taskType == type)
            {
                m.Check(number, conditionId, c => { }, MissionOver);
            }
        }
    }

    /// <summary>
    /// A mission just completed: the achievement list is reordered, and the run's mission tip or
    /// the lobby's mission badge shows it.
    /// </summary>
    private void MissionOver(Mission m)
    {
        SortAchievements();
        if (Fight_MissionTip.instance != null)
        {
            Fight_MissionTip.instance.Open(m);
        }
        else if (MainScene.Instance != null)
        {
            MainScene.Instance.missionTip.SetActive(checkAchcom());
        }
    }

    public void Clear()
    {
        for (int i = 0; i < DayMissions.Length; i++)
        {
            DayMissions[i].Clear();
        }
        for (int i = 0; i < AchievementMissions.Count; i++)
        {
            AchievementMissions[i].Clear();
        }
    }

    /// <summary>
    /// The share of all achievements that are claimed, 0 to 1.
    /// </summary>
    public float GetAchiRate()
    {
        int all = OverAchievemnets.Count + AchievementMissions.Count;
        if (all == 0)
        {
            return 0;
        }
        return (float)OverAchievemnets.Count / all;
    }

    /// <summary>
    /// Is an achievement ready to claim?
    /// </summary>
    public bool checkAchcom()
    {
        return AchievementMissions.Exists(m => m.Complete);
    }

    /// <summary>
    /// Is a daily mission ready to claim?
    /// </summary>
    public bool chekDaycom()
    {
        return System.Array.Exists(DayMissions, m => m.Complete);
    }

    /// <summary>
    /// Claims a complete, unclaimed mission: its reward (task.objId × task.num) goes to the
    /// player's items and the claim is saved; cb gets the reward, or null when it can't be claimed.
    /// </summary>
    public void SendToServer(int taskId, CallBack<RewardDTO> cb)
    {
        Mission m = System.Array.Find(DayMissions, d => d.task.id == taskId) ?? AchievementMissions.Find(a => a.task.id == taskId);
        if (m == null || !m.Complete)
        {
            cb(null);
            return;
        }
        RewardDTO r = new RewardDTO();
        r.code = m.task.objId;
        r.count = m.task.num;
        GameCache.AddItem(r);
        if (m.task.typeO == 1)
        {
            DayMissions = System.Array.FindAll(DayMissions, d => d != m);
            dayOver.Add(taskId);
            LocalServer.Instance.SetModel(StringConst.Day_Mission_com, dayOver.ToArray());
        }
        else
        {
            AchievementMissions.Remove(m);
            OverAchievemnets.Add(taskId);
            LocalServer.Instance.SetModel(StringConst.Over_Achieve, OverAchievemnets.ToArray());
        }
        cb(r);
    }
}
