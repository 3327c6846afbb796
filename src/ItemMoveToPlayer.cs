using UnityEngine;

public class ItemMoveToPlayer : MonoBehaviour
{
    public void Open(Transform player, GameItem item)
    {
    }
}
