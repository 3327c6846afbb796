/*
 * Loading screen opened from Start. Every frame it reads FightState.LoadProcess, shows it as a
 * fill (0–100 mapped to 0–1) and as a percentage. The loop never ends by itself; it stops when
 * this object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fight_InitPage : MonoBehaviour {
    [SerializeField]
    private Image fillimage;
    [SerializeField]
    private Text pross;

    private void Start()
    {
        Open();
    }
    public void Open()
    {
        fillimage.fillAmount = 0;
        pross.text = Tool.GetString("加载中：{0}%",0);
        gameObject.SetActive(true);
        StartCoroutine(show());
    }
    private IEnumerator show()
    {
        while (true)
        {
            fillimage.fillAmount = FightState.instance.LoadProcess / 100.0f;
            pross.text = Tool.GetString("加载中：{0}%", (int)FightState.instance.LoadProcess);
            yield return 0;
        }
    }
}
