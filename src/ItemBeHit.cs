using UnityEngine;

/// <summary>
/// Knocks away an obstacle the runner hit while invincible, shielded or flying: it flies up, off to
/// the side and ahead of the runner, then is parked out of the way (GameSetting.PresetPosition).
/// While it is on the obstacle, a block does not hit again; GameItem.reset removes it when the pool
/// uses the obstacle again.
/// </summary>
public class ItemBeHit : MonoBehaviour
{
    /// <summary>
    /// Seconds the obstacle flies before it is parked.
    /// </summary>
    const float KnockTime = 1f;
    /// <summary>
    /// The obstacle knocked away; side blocks are knocked away without it.
    /// </summary>
    public GameItem item;
    private Vector3 velocity;
    private float time;

    void Start()
    {
        float side = transform.position.x < PlayerController_Fight.instance.transform.position.x ? -1 : 1;
        velocity = new Vector3(side * 100, 100, SpeedScript.instance.Speed * 1.5f);
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > KnockTime)
        {
            transform.position = GameSetting.PresetPosition;
            enabled = false;
            return;
        }
        transform.position += velocity * Time.deltaTime;
    }
}
