/*
 * Shows a text toast for showTime seconds; a newer message replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text toast shown over the lobby.
/// </summary>
public class TipMessage : MonoBehaviour
{
    public static TipMessage Instance;
    [SerializeField]
    private Text tip;
    private float showTime = 2f;

    void Awake()
    {
        Instance = this;
        tip.gameObject.SetActive(false);
    }

    public void SyncWarrning(string s)
    {
        tip.text = s;
        tip.gameObject.SetActive(true);
        // Without cancelling, an earlier message's Hide would cut a newer one short.
        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        tip.gameObject.SetActive(false);
    }
}
