using UnityEngine;

/// <summary>
/// On a character model: its animator and the points a wing hangs from, in a run (fly) and in
/// the lobby (flyNormal).
/// </summary>
public class ModelInit : MonoBehaviour
{
    public Animator at;
    public Transform fly;
    public Transform flyNormal;
}
