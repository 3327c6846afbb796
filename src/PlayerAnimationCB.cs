/*
 * Component whose only method, RollCB, has an empty body.
 */
using UnityEngine;

public class PlayerAnimationCB : MonoBehaviour
{
    public void RollCB()
    {
    }
}
