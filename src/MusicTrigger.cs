using UnityEngine;

public class MusicTrigger : MonoBehaviour
{
    public int clicktype;

    public void Open(PlayerController_Fight player)
    {
    }

    public void Check(TouchState state)
    {
    }
}
