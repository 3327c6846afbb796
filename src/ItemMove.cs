using UnityEngine;

public class ItemMove : MonoBehaviour
{
}
