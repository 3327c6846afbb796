using UnityEngine;

/// <summary>
/// The overlay shown while the game waits on the network or a load.
/// </summary>
public class NetWait : MonoBehaviour
{
    public static NetWait Instance;
    [SerializeField]
    private GameObject mask;

    void Awake()
    {
        Instance = this;
        mask.SetActive(false);
    }

    public void Active()
    {
        mask.SetActive(true);
    }

    public void DisActive()
    {
        mask.SetActive(false);
    }

    public void Close()
    {
        DisActive();
    }
}
