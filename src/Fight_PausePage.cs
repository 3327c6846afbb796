using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The pause page: the metres left in the level and today's missions (a complete one can be
/// claimed here; MissionGrid.CB opens the page again through Fight_UI.refreshPase). From it the
/// player buys boosts, resumes or quits the run.
/// </summary>
public class Fight_PausePage : MonoBehaviour
{
    [SerializeField]
    private Text mi;
    [SerializeField]
    private RectTransform missionParent;
    private GameObjPool pool = new GameObjPool();
    private List<GameObject> list = new List<GameObject>();

    public void Open(int metresLeft)
    {
        mi.text = metresLeft + "m";
        for (int i = list.Count - 1; i >= 0; i--)
        {
            pool.Destory(list[i]);
        }
        list.Clear();
        foreach (Mission mission in MissionManager.instance.DayMissions)
        {
            GameObject grid = pool.Create(Resources.Load<GameObject>("UIPrefab/MissionGrid"), missionParent);
            grid.transform.localScale = Vector3.one;
            grid.GetComponent<MissionGrid>().Open(mission);
            list.Add(grid);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The item page; its close comes back to this page (any value but 2).
    /// </summary>
    public void ItemPage()
    {
        gameObject.SetActive(false);
        Fight_UI.instance.OpenItemPage(1);
    }

    /// <summary>
    /// Resumes: Fight_UI.goon plays the countdown, whose end (Fight_UI.GameGo) continues the run.
    /// </summary>
    public void Continue()
    {
        gameObject.SetActive(false);
        Fight_UI.instance.goon();
    }

    public void BackToMain()
    {
        Fight_UI.instance.GoMain();
    }
}
