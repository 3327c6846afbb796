using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-run "mission complete" toast: MissionManager opens it with the mission just completed,
/// and the end of its animation (acb) closes it.
/// </summary>
public class Fight_MissionTip : MonoBehaviour
{
    public static Fight_MissionTip instance;
    [SerializeField]
    private Text des;
    [SerializeField]
    private AnimationCallBack acb;

    void Awake()
    {
        instance = this;
        acb.Open(close);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Open(Mission mission)
    {
        des.text = Tool.GetString(mission.task.description, mission.task.number);
        gameObject.SetActive(true);
    }

    public void close(object value)
    {
        gameObject.SetActive(false);
    }
}
