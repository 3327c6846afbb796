/*
 * Drives a per-frame visual on an item's child transform. Rotate copies FightScene's shared
 * rotateV as the local rotation, and UpDown copies updownV as the local position, so all such
 * items move in step. Start and Set default the target to this transform.
 */
using UnityEngine;

public class ItemEffect : MonoBehaviour {
	public enum effcettype
	{
		Effect,
		Rotate,
		UpDown,
		None
	}
	[SerializeField]
	effcettype type;
	[SerializeField]
	Transform
		child;
	int i;
	bool Up;
	static float index = 0;
	public float speed = 0.1f;
	public int updownlimitSq = 60;
	private bool Show = true;
	float centreY;
	void Start()
	{
		if (type == effcettype.Rotate)
		{
			if (!child)
			{
				child = transform;
			}
		}
		else if (type == effcettype.UpDown)
		{
			if (!child)
			{
				child = transform;
			}
		}

	}
	public void Set(effcettype type,Transform target=null)
	{
		this.type = type;
		if (target == null)
		{
			child = transform;
		}
		else
		{
			child = target;
		}
	}
	void OnEnable()
	{
		centreY = transform.position.y;
	}
	void Update()
	{
		if (type == effcettype.Rotate)
		{
			child.transform.localRotation = Quaternion.Euler(FightScene.instance.rotateV);
		}
		else if (type == effcettype.UpDown)
		{
			child.localPosition = FightScene.instance.updownV;
		}
	}
	public void SetValue(bool value)
	{
		child.gameObject.SetActive(value); 
	}
}
