using UnityEngine;

public class ItemMovePoint : MonoBehaviour
{
}
