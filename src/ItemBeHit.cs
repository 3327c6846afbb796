using UnityEngine;

public class ItemBeHit : MonoBehaviour
{
    public GameItem item;
}
