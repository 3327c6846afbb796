using UnityEngine;

public class Fight_MissionTip : MonoBehaviour
{
    public static Fight_MissionTip instance;

    public void close(object value)
    {
    }
}
