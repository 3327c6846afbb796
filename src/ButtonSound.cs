/*
 * On each pointer click with GameCache.FXOn set, plays effect 70004 through GameUI when a UIRoot
 * instance exists, else through Fight_SoundManger when a FightScene exists; with neither, nothing
 * plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ButtonSound : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameCache.FXOn)
            return;
        if(UIRoot.Instance != null)
        {
            GameUI.PlaySound(ABLoader.LoadFx(this, "70004"));
        }
        else if(FightScene.instance != null)
        {
            Fight_SoundManger.instance.SubFx("70004");
        }
    }
}
