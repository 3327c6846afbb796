/*
 * Forwards both add requests unchanged to the Fight_UI singleton instance.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Room_LeftMoney : LeftMoney {

    public void AddYinfuu()
    {
        Fight_UI.instance.AddYinfuu();
    }

    public void AddCandyy()
    {
        Fight_UI.instance.AddCandyy();
    }
  
	}
