using UnityEngine;

/// <summary>
/// Pulls a note the magnet caught to the runner. The note was scored when it was caught
/// (GameItem.HitByMagnet), so on reaching the runner it is only hidden.
/// </summary>
public class ItemMoveToPlayer : MonoBehaviour
{
    private Transform player;
    private GameItem item;

    public void Open(Transform player, GameItem item)
    {
        this.player = player;
        this.item = item;
    }

    void Update()
    {
        // Twice the run speed, so the note always catches up with the runner.
        transform.position = Vector3.MoveTowards(transform.position, player.position, SpeedScript.instance.Speed * 2 * Time.deltaTime);
        if (transform.position == player.position)
        {
            item.gameObject.SetActive(false);
        }
    }
}
