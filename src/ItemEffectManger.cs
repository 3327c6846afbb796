using UnityEngine;

public class ItemEffectManger : MonoBehaviour
{
    public void init()
    {
    }

    public void Open(GameItemType type, int value)
    {
    }

    public void OpenNoGrid(GameItemType type, int value)
    {
    }

    public void Close(GameItemType type)
    {
    }
}
