using UnityEngine;

/// <summary>
/// Marks the HUD spot (the note counter) that ItemFlyManager flies picked-up note icons to.
/// </summary>
public class ItemMovePoint : MonoBehaviour
{
}
