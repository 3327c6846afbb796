/*
 * Pause page offering three items to buy. Open binds the shop entries whose objId is 30004, 30005
 * or 30006 to the three slots and clears Edited. Close and Continue both clear used items first.
 * Close then reports Edited back, while Continue re-enables note pickup and camera movement and
 * resumes the run.
 */
using UnityEngine;

public class Fight_ItemPage : MonoBehaviour
{
    [SerializeField]
    private FightReadyBuy[] itemlist;

    /// <summary>
    /// Static flag that Open resets and Close passes to Closeitempage.
    /// </summary>
    public static bool Edited = false;
    public void Open()
    {
        Edited = false;
        foreach (var item in GameData.shop.Values)
        {
            if (item.objId == 30004)
            {
                itemlist[0].set(item.id,null);
            }
            else if (item.objId == 30005)
            {
                itemlist[1].set(item.id, null);
            }
            else if (item.objId == 30006)
            {
                itemlist[2].set(item.id, null);
            }
        }
        gameObject.SetActive(true);
    }
    public void Close()
    {
        Fight_UI.instance.clearUseItem(false);
        Fight_UI.instance.Closeitempage(Edited);
    }

    public void Continue()
    {
        Fight_UI.instance.clearUseItem(false);
        NoteGet.instance.act(true);
        CameraMove.instance.Ac(true);
        gameObject.SetActive(false);
        Fight_UI.instance.goon();
    }

    public void BackToMain()
    {
        // timeScale is global and survives a scene change, so it is reset before leaving.
        Time.timeScale = 1;
        Fight_UI.instance.GoMain();
    }
}
