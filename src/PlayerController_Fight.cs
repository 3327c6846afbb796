/*
 * Moves the runner through a fight scene each frame and routes input and collisions to game state.
 * Each frame, Update calls Check. Check lets the active horizontal and vertical MotionBase react
 * to the pending swipe and adjust the frame's forward move. It then switches either axis to the
 * follow-up motion the current one reports, and reports distance run. Trigger hits set the
 * left-block flag, enter music sections or hit game items. A single static instance is set in
 * Awake and Init, and Init must run before Update so that MotionMap holds its motions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerController_Fight : MonoBehaviour {
	/// <summary>
	/// Starts at 0, so the first PlayCoinEffct call uses coineffect2, and after that the two effect
	/// objects alternate.
	/// </summary>
	private int nextCoinEffect;
	public static PlayerController_Fight instance;
    [SerializeField]
    public CharacterController controller;
    [SerializeField]
	public PlayerAnimator animator;
	[SerializeField]
	public ItemEffectManger itemeffect;
	[SerializeField]
	private GameObject coineffect;
	[SerializeField]
	private GameObject coineffect2;
	[SerializeField]
	public GameObject wingeffect;
	[SerializeField]
	public GameObject shadow;
	[SerializeField]
	private AnimationCurve FlyUp, FlyDown, JumpOne, JumpHigh;
	[SerializeField]
	public GameObject MusicEffect;
	[SerializeField]
	private Fight_Ray ray;
	[HideInInspector]
	public Transform wing;
    ModelInit model;
    [HideInInspector]
    public GameObject PlayeModel;
	/// <summary>
	/// Filled once by regit. Dictionary.Add throws on a repeated key, which is why Init calls regit
	/// only while model is still unset.
	/// </summary>
	private Dictionary<PlayerState, MotionBase> MotionMap = new Dictionary<PlayerState, MotionBase>();
	private Vector3 moveV;
    [HideInInspector]
	public float LastDis;
	[HideInInspector]
	public bool isleftBlock;
	/// <summary>
	/// Holds the layer index returned by NameToLayer rather than a bit mask, so OnTriggerEnter
	/// compares its value directly with gameObject.layer.
	/// </summary>
	LayerMask leftLayer;
	LayerMask musicLayer;
	LayerMask musicClipLayer;
	MotionBase HorizonMotion;
	MotionBase VerticalMotion;
	
	int MusicCheck;
	private float nextMusicz;
	
	private MusicTrigger music;
	private GameObject gomusic;
	private void Awake() {
		instance = this;
		leftLayer = LayerMask.NameToLayer ("LeftBlock");
		musicLayer = LayerMask.NameToLayer ("music");
		musicClipLayer = LayerMask.NameToLayer ("musicClip");
		// The music marker stays hidden until a music trigger of click type 6 is entered.
		MusicEffect.SetActive (false);
	}
	private void OnDestroy(){
		instance = null;
	}
	public void Init(){
        try
        {
            instance = this;
            // model is set only after the character loads, so later Init calls skip the asset
            // load, the wing creation and the motion registration.
            if (!model)
            {
                regit();
                controller = GetComponent<CharacterController>();
                animator = GetComponent<PlayerAnimator>();
                // The asset name combines the user's role with that role's suit, giving
                // "act_<role>_<suit>".
                PlayeModel = UnityEngine.Object.Instantiate<GameObject>(ABLoader.LoadModel(this, "act_" + GameCache.user.role + "_" + GameCache.roles[GameCache.user.role].suit));
                PlayeModel.transform.SetParent(transform);
                PlayeModel.transform.localScale = Vector3.one;
                PlayeModel.transform.localPosition = Vector3.zero;
                model = this.PlayeModel.GetComponent<ModelInit>();
                animator.Init(model.at);
                wingeffect.SetActive(false);
                if (!wing)
                {
                    wing = UnityEngine.Object.Instantiate<GameObject>(ABLoader.LoadModel(this, GameCache.user.wing.ToString())).transform;
                    // The wing is mounted on the model's fly transform and stays hidden until
                    // flying shows it.
                    wing.parent = PlayeModel.GetComponent<ModelInit>().fly;
                    wing.localScale = Vector3.one;
                    wing.localPosition = Vector3.zero;
                    wing.localRotation = Quaternion.identity;
                    wing.gameObject.SetActive(false);
                }
            }
            wing.gameObject.SetActive(false);
            itemeffect.init();
            animator.Setidle(4f);
            animator.SetState((int)PlayerAnimator.ActionState.Normal);
        }
        catch(Exception ex){
            global::TimeTick.instance.DEBUG(ex.Message, false);
        }
		LastDis = 0;
		BegainCheck();
	}
	/// <summary>
	/// Puts both axes back to their neutral motions, empties the hands, clears the left-block flag
	/// and coin effects, and lifts the player to y 20 at its current z.
	/// </summary>
	public void BegainCheck(){
		HorizonMotion = MotionMap [PlayerState.None_Hor];
		HorizonMotion.Open(this);
		VerticalMotion = MotionMap [PlayerState.None_ver];
		VerticalMotion.Open(this);
		animator.HoldItem (0);
		isleftBlock = false;
        coineffect.SetActive(false);
        coineffect2.SetActive(false);
        transform.position = new Vector3(0, 20, transform.position.z);
	}
	public void SetStartPosition(){
		// CharacterController.Move stops at colliders, so this lowers the player by up to 10 units
		// until it rests on whatever is below.
		this.controller.Move (Vector3.down*10);
	}
	void Update(){
		Check ();
	}
	/// <summary>
	/// Replaces the vertical motion with the curve-driven one, following the given curve, and
	/// records that state in FightState.
	/// </summary>
	public void VerticalAC(AnimationCurve ac){
		VerticalMotion = MotionMap [PlayerState.Curve_ver];
		FightState.instance.state_ver = PlayerState.Curve_ver;
		VerticalMotion.Ver_Curve = ac;
		VerticalMotion.Open (this);
	}
	/// <summary>
	/// Resets the animation, hides any active music object and the wing, and marks the player dead
	/// before the fall coroutine ends.
	/// </summary>
	public void Dead(){
		animator.SetState ((int)PlayerAnimator.ActionState.Normal);
		animator.Dead ();
		if (gomusic) {
			gomusic.gameObject.SetActive (false);
			gomusic = null;
		}
		if (wing) {
			wing.gameObject.SetActive (false);
		}
        itemeffect.init();
		StartCoroutine (deadani ());
        FightState.instance.playerdead = true;
	}
	/// <summary>
	/// Over 20 frames the player moves by (0, -2, -2) each frame, so at most 40 units down and 40
	/// back, less where colliders block it. After that the resurrection UI opens and the controller
	/// stays disabled until GameStart turns it back on.
	/// </summary>
	IEnumerator deadani(){
        int i = 20;
        while (i>0)
		{
            i --;
            this.controller.Move(new Vector3(0, -2, -2));
            yield return 0;
		}
		Fight_SoundManger.instance.SubFx("70009");
		Fight_UI.instance.ResurgenceOpen ();
		controller.enabled = false;
	}

	public void GameStart(bool resu){
		controller.enabled = true;
		animator.SetState((int)PlayerAnimator.ActionState.Run);
		animator.RunSppeed (0);
	}
	/// <summary>
	/// Switches the vertical axis to the fly motion driven by the FlyUp curve and shows the wing
	/// effect.
	/// </summary>
	public void Fly(){
		animator.Fly ();
		VerticalMotion = MotionMap [PlayerState.Fly];
		FightState.instance.state_ver = PlayerState.Fly;
		VerticalMotion.Ver_Curve = FlyUp;
		VerticalMotion.Open (this);
		wingeffect.SetActive (true);
	}
	public void FlyOver(){
		BackGroundObj.instance.Change(GameItemRule.senceid);
		wingeffect.SetActive (false);
		// Drops the player to y 0 and z -100 at its current x, and lets the camera follow
		// vertically again.
		transform.position = new Vector3 (transform.position.x, 0, -100);
		CameraMove.instance.LockVertical = false;
	}
	/// <summary>
	/// Deactivating before activating makes the effect object activate again even when it is
	/// already showing. The two objects let a new coin start without cutting off the last one.
	/// </summary>
	public void PlayCoinEffct(){
		if (nextCoinEffect == 1) {
			coineffect.SetActive (false);
			coineffect.SetActive (true);
			nextCoinEffect = 2;
		} else {
			coineffect2.SetActive (false);
			coineffect2.SetActive (true);
			nextCoinEffect = 1;
		}
	}
	/// <summary>
	/// Registers one motion per PlayerState and opens the neutral motion on each axis.
	/// </summary>
	private void regit(){
		MotionMap.Add (PlayerState.Left, new Motion_TurnLeft ());
		MotionMap.Add (PlayerState.Right, new Motion_TurnRight ());
		MotionMap.Add (PlayerState.None_Hor, new Motion_Horacal());
		HorizonMotion = MotionMap [PlayerState.None_Hor];
		HorizonMotion.Open (this);
		MotionMap.Add (PlayerState.None_ver, new Motion_Vertical ());
		MotionMap.Add (PlayerState.Roll, new Motion_Roll ());
		MotionMap.Add (PlayerState.Jump, new Motion_Jump ());
		MotionMap.Add (PlayerState.Drop, new Motion_Drop ());
		MotionMap.Add (PlayerState.Fly, new Motion_Fly());
		MotionMap.Add (PlayerState.Curve_ver, new Motion_CurveVer ());
		VerticalMotion = MotionMap [PlayerState.None_ver];
		VerticalMotion.Open (this);
	}
	/// <summary>
	/// Returns early while the game is paused by timeScale 0 or FightState is not in the Run state.
	/// In that case no movement happens and the pending swipe stays unread.
	/// </summary>
	void Check(){
		if (Time.timeScale == 0) {
			return;
		}
		if (FightState.instance.gameState != GameState.Run) {
			return;
		}
        if (FightState.instance.touchState != TouchState.None)
        {
            // An active music section sees every swipe before the motions do.
            if (music != null)
            {
                music.Check(FightState.instance.touchState);
            }
            PlayerState vS = VerticalMotion.checkInput(FightState.instance.touchState);
            PlayerState hS = HorizonMotion.checkInput(FightState.instance.touchState);
            // The swipe changes motion only when both axes accept it, that is, neither returns
            // None. Horizontal then acts only on Left or Right, and vertical only on Jump or Roll.
            if (vS != PlayerState.None && hS != PlayerState.None)
            {
                switch (hS)
                {
                    case PlayerState.Left:
                        HorizonMotion = MotionMap[hS];
                        HorizonMotion.Open(this);
                        break;
                    case PlayerState.Right:
                        HorizonMotion = MotionMap[hS];
                        HorizonMotion.Open(this);
                        break;
                }
                switch (vS)
                {
                    case PlayerState.Jump:
                        VerticalMotion = MotionMap[vS];
                        FightState.instance.state_ver = vS;
                        // The JumpHigh flag decides which curve the new jump follows.
                        if (FightState.instance.JumpHigh)
                        {
                            VerticalMotion.Ver_Curve = JumpHigh;
                        }
                        else
                        {
                            VerticalMotion.Ver_Curve = JumpOne;
                        }
                        VerticalMotion.Open(this);
                        break;
                    case PlayerState.Roll:
                        VerticalMotion = MotionMap[vS];
                        FightState.instance.state_ver = vS;
                        VerticalMotion.Open(this);
                        break;
                }
            }
            // The swipe is consumed whether or not it changed a motion, so each swipe acts at most
            // once.
            FightState.instance.touchState = TouchState.None;
        }
		// Forward distance is speed times frame time, for example 150 × 0.02 = 3 units. Each axis
		// motion then edits the same vector in place before one collision-aware Move.
		moveV = Vector3.zero;
		moveV.z = SpeedScript.instance.Speed * Time.deltaTime;
		HorizonMotion.SetMove (ref moveV);
		VerticalMotion.SetMove (ref moveV);
        controller.Move (moveV);
		// CheckOver returns the state to hand over to once a motion ends, or None to keep the
		// current one.
		PlayerState s = HorizonMotion.CheckOver ();
		if (s != PlayerState.None) {
			HorizonMotion = MotionMap [s];
			HorizonMotion.Open (this);
		}
		s = VerticalMotion.CheckOver ();
		if (s != PlayerState.None) {
			VerticalMotion = MotionMap [s];
			FightState.instance.state_ver = s;
			VerticalMotion.Open (this);
		}
		// The z gained this frame is divided by GameSetting.Mi. For example, with Mi 10, a 3-unit
		// advance reports 0.3 to both scoring and the run record.
		float dis = (transform.position.z - LastDis) / GameSetting.instance.Mi;
		FightState.instance.UpdateGamePoint (dis,true);
		LastDis = transform.position.z;
		GameRecord.instance.UpRunDis (dis);
        // Showshadow counts open music sections. At 0 the shadow follows the grounded state, and
        // any higher count hides it.
        if (FightState.instance.Showshadow == 0)
        {
            if (shadow.activeSelf && !controller.isGrounded)
            {
                shadow.SetActive(false);
            }
            else if (!shadow.activeSelf && controller.isGrounded)
            {
                shadow.SetActive(true);
            }
        }
        else
        {
            if(shadow.activeSelf)
                shadow.SetActive(false);
        }
        // If the player falls below y -50 or leaves x between -50 and 50, it is placed back at x
        // 40, y 0, keeping its z.
        if (transform.position.y < -50 || transform.position.x>50 || transform.position.x < -50)
        {
            transform.position = new Vector3(40, 0, transform.position.z);
        }
	}
	void OnTriggerEnter(Collider collider){
		if (FightState.instance.gameState != GameState.Run) {
			return;
		}
		// Colliders are sorted by layer: left blocks, music triggers, music clips, which are
		// ignored, and game items for everything else.
		int hitCode;
		if (collider.gameObject.layer == leftLayer.value) {
			Fight_SoundManger.instance.SubFx ("70008");
			// While invincible, the block gets an ItemBeHit component and the left-block flag and
			// camera shake are skipped.
			if (FightState.instance.Invincible) {
				collider.transform.parent.gameObject.AddComponent<ItemBeHit> ();
				return;
			}
			isleftBlock = true;
			CameraMove.instance.shake ();
		} else if (collider.gameObject.layer == musicLayer.value) {
			music = collider.gameObject.GetComponent<MusicTrigger> ();
			if (music != null) {
				gomusic = collider.gameObject;
				// Paired with the decrement in ExitMusic. This count is what hides the shadow
				// during music sections.
				FightState.instance.Showshadow ++;
				music.Open (this);
				if (music.clicktype == 6) {
					MusicEffect.SetActive (true);
				}
			}
		} else if (collider.gameObject.layer == musicClipLayer.value) {
			return;
		} else {
			// A hit code of 1 plays the alternating coin effect.
			hitCode = collider.GetComponent<GameItem> ().hit (this);
			if (hitCode == 1) {
				PlayCoinEffct ();
			}
		}
	}
	/// <summary>
	/// Ends the current music section, undoing the shadow count and the marker. With lose set, it
	/// also closes the combo.
	/// </summary>
	public void ExitMusic(bool lose = false){
		
		music = null;
		FightState.instance.Showshadow --;
		MusicEffect.SetActive (false);
		if (lose) {
			Fight_UI.instance.Combo.Close (false);
		}
	}
	/// <summary>
	/// Picks a grade from the distance. Below 10 gives grade 0, 10 to under 20 gives grade 1, and
	/// 20 or more gives grade 2. For example, 15 gives grade 1, and the default -1 gives grade 0. A
	/// failed check only closes the combo.
	/// </summary>
	public void CheckNextMusic(bool complete,float dis = -1){
		if (!complete) {
			Fight_UI.instance.Combo.Close (false);
			return;
		}
		if (dis < 10) {
			Fight_UI.instance.perfect.Open (0);
		} else if (dis < 20) {
			Fight_UI.instance.perfect.Open (1);
		} else {
			Fight_UI.instance.perfect.Open (2);
		}
		Fight_UI.instance.Combo.Open ();

	}
	public void LongMusicPoint(int count, bool exit = false){
		// On exit, it grades with the default distance of -1, which gives grade 0, and opens the
		// combo. Otherwise it only opens the combo.
		if (exit) {
			CheckNextMusic (true);
		} else {
			Fight_UI.instance.Combo.Open ();
		}
	}
}
