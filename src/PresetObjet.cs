/*
 * Wraps one pooled scene object and its GameItem script. Setting IsUsing shows or hides the
 * object, and releasing it also detaches it from its parent.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class PresetObjet
{
	public ItemEffect effect;
	public GameItem itemSc;
	private bool isUsing = false;
	public Transform transform;
	public PresetObjet(Transform obj)
	{
		this.transform = obj;
		this.IsUsing = false;
		// New objects start parked at the preset position.
		obj.position = GameSetting.PresetPosition;
	}
	public bool IsUsing
	{
		get{ return isUsing;}
		set
		{
			isUsing = value;
			if(transform.gameObject.activeSelf!=value)transform.gameObject.SetActive(value);
	        if(value==false)transform.SetParent(null);
		}
	}
}
