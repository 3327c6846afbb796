using UnityEngine;

public class Fight_GetItem : MonoBehaviour
{
    public static Fight_GetItem instance;

    public void Open(int itemId, int count)
    {
    }
}
