using UnityEngine;

/// <summary>
/// Supplies forward speed: flySpeed while flying, otherwise the base speed plus the invincible
/// and speed-strip boosts.
/// </summary>
public class SpeedScript : MonoBehaviour {
	public static SpeedScript instance;
	[SerializeField]
    private int speed=150;//基础速度
    [SerializeField]
	private int speedUp = 15;//随距离增加的速度
	[SerializeField]
	private int speedUpDis=5000;
    [SerializeField]
	private int speedUpLimit = 45;//加速后总速度限制
	[SerializeField]
	public int flySpeed = 250;
	public bool Fly;
	public bool Force;
	private int speedUpByTime;
	[HideInInspector]
	public float SpeedUpByWudi;
    [HideInInspector]
    public float SpeedUpBySpeed;
	[HideInInspector]
	public int speedUpSp;
	bool UpDown = false;
	[HideInInspector]
	public int BaseSpeed;
    public float Speed
    {
        get {
			if (FightState.instance.fly) {
				return flySpeed;
			}
			return speed + SpeedUpByWudi + SpeedUpBySpeed;
        }
    }
	void Start () {
		instance = this;
		UpDown = true;
	}
	void OnDestroy(){
		instance = null;
	}
}
