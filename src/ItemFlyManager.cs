using UnityEngine;

public class ItemFlyManager : MonoBehaviour
{
    public static ItemFlyManager instance;

    public void Opne(Transform from, int itemId)
    {
    }
}
