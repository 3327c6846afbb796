/*
 * Shows one item icon and its count on a reel cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class CJGrid : MonoBehaviour {
	[SerializeField]
	private Text count;
	[SerializeField]
	private Image img;
	
	public void set (int code,int num) {
		img.sprite = ABLoader.LoadSprite(this,spriteType.Item,code.ToString());
		count.text = num.ToString();
	}
}
