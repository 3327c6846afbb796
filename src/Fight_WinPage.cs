using UnityEngine;

public class Fight_WinPage : MonoBehaviour
{
    public void show()
    {
    }

    public void CreateFirst()
    {
    }

    public void hide()
    {
    }

    public void Open()
    {
    }

    public void Openself()
    {
    }
}
