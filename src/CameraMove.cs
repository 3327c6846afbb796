/*
 * Follows the fight player from behind. The x position is clamped and eased with SmoothDamp, z is
 * held 60 units behind the player, and the height eases toward a separately chosen goal. Following
 * starts only once the animation callback registered in Awake fires and sets target, which also
 * tells FightScene that readiness is done. LockVertical places the camera at once in either a high
 * view or a normal view.
 */
using UnityEngine;
public class CameraMove : MonoBehaviour
{

    [SerializeField]
    Animator at;
    public float smoothTime = 10f;
    [HideInInspector]
    public Transform target;
    private Vector3 velocity = Vector3.zero;
    [SerializeField]
    public Camera camera;
    public static CameraMove instance;
    [SerializeField]
    public Camera uicamera;

    [SerializeField]
    LayerMask ui1;
    [SerializeField]
    LayerMask ui2;
    Vector3 v;
    public static bool ismove = false;

    [SerializeField]
    AnimationCallBack AniCB;

    public bool LockVertical
    {
        set
        {
            if (value)
            {
                camera.farClipPlane = 1500;
                v = new Vector3(Mathf.Clamp(target.position.x, -5f, 5f), 1030f, target.position.z - 60);
            }
            else
            {
                camera.farClipPlane = 600;
                v = new Vector3(Mathf.Clamp(target.position.x, -10f, 10f), 30f, target.position.z - 60);
            }
            transform.position = v;
            lockVertical = value;
        }
    }
    bool lockVertical = false;//打开相机第三维度的锁
    // Use this for initialization
    void Awake()
    {
        instance = this;
        AniCB.Open(StartCB);
    }
    void OnDestroy()
    {
        instance = null;
    }
    void StartCB(object value)
    {

        target = PlayerController_Fight.instance.transform;

        FightScene.instance.readyOver(false);

    }

    public float YsmoothTime = 0.2f;
    public bool NoramlJumpDrop = false;
    /// <summary>
    /// Static, so the chosen height is shared by every instance and is kept after a camera is
    /// destroyed.
    /// </summary>
    static float y = 30;
    public bool YTarget = false;

    public float Ydis = 0;

    private float yUp = 30;
    public bool Check = false;
    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            float x;
            if (!lockVertical)
            {
                x = Mathf.Clamp(target.position.x, -10f, 10f);
            }
            else
            {
                x = Mathf.Clamp(target.position.x, -5f, 5f);
            }
            v = new Vector3(x, transform.position.y, (target.position.z - 60));
            v = Vector3.SmoothDamp(transform.position, v, ref velocity, smoothTime);

            // The height goal is refreshed when Check is set, when the player is grounded, or when
            // the goal drifts more than Ydis from the player's y; otherwise it is held while the
            // player is in the air. Example: a goal last set at player y 0 is 30; with Ydis 40 it
            // stays 30 until the player falls below -10 or rises above 70.
            if (Check)
            {
                y = target.position.y + yUp;
            }
            else if (PlayerController_Fight.instance.controller.isGrounded)
            {
                y = target.position.y + yUp;
            }
            else if (Mathf.Abs(y - target.position.y) > Ydis)
            {
                y = target.position.y + yUp;
            }
            // Each frame closes a fraction YsmoothTime of the gap, replacing the y from
            // SmoothDamp; at 0.2, a 10-unit gap shrinks to 8 on the next frame.
            v.y = Mathf.Lerp(transform.position.y, y, YsmoothTime);
            transform.position = v;
        }
    }

    public void reset()
    {
        transform.position = Vector3.up * 45;
    }

    public void shake()
    {
        at.SetTrigger("shake");
    }

    public void Ac(bool value)
    {
        
    }
}
