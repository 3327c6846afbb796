/*
 * A track trigger: type 4 restarts the normal music and type 5 makes the player fly. Either way it
 * then moves itself to GameSetting.PresetPosition, so it fires once until it is moved again.
 */
using UnityEngine;

public class FreshTrigger : MonoBehaviour
{

    [SerializeField]
    private int type = 0;

    void OnTriggerEnter(Collider collider)
    {
        if (type == 4)
        {
            Fight_SoundManger.instance.NormalMusic();
            transform.position = GameSetting.PresetPosition;
        }
        else if (type == 5)
        {
            PlayerController_Fight.instance.Fly();
            transform.position = GameSetting.PresetPosition;
        }
    }
}
