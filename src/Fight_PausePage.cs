using UnityEngine;

public class Fight_PausePage : MonoBehaviour
{
    public void Open(int metresLeft)
    {
    }
}
