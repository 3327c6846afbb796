using System.Collections;
using UnityEngine;

/// <summary>
/// On an obstacle's moving part (its child "move"): once the run is on and the runner comes within
/// distance of it, the part moves as type says. The tutorial's Guind types instead stop the run
/// there and prompt their swipe (Fight_Guind.Open).
/// </summary>
public class ItemMove : MonoBehaviour
{
    public ItemMoveType type;
    /// <summary>
    /// How far ahead of the runner the move starts.
    /// </summary>
    [SerializeField]
    private float distance = 100;
    /// <summary>
    /// Down, Enter, Start and MusicDown come from offset into place; RollMove, Move and MusicOut
    /// go from their place by offset.
    /// </summary>
    [SerializeField]
    private Vector3 offset;
    /// <summary>
    /// Seconds the move takes.
    /// </summary>
    [SerializeField]
    private float time = 0.5f;
    private Vector3 place;

    void Awake()
    {
        place = transform.localPosition;
    }

    /// <summary>
    /// Each time the pool puts the obstacle on the road, the part waits at its start again.
    /// </summary>
    void OnEnable()
    {
        transform.localPosition = ComesIn() ? place + offset : place;
        StartCoroutine(Move());
    }

    bool ComesIn()
    {
        return type == ItemMoveType.Down || type == ItemMoveType.Enter || type == ItemMoveType.Start || type == ItemMoveType.MusicDown;
    }

    /// <summary>
    /// Whether the runner is within distance before the part. A part the pool has just taken is
    /// still where it was, behind the runner, until the pool puts it ahead. A runner in flight
    /// passes over the road, whatever lies at its z.
    /// </summary>
    bool Near()
    {
        float z = PlayerController_Fight.instance.transform.position.z;
        return !FightState.instance.fly && z >= transform.position.z - distance && z < transform.position.z;
    }

    IEnumerator Move()
    {
        while (FightState.instance.gameState != GameState.Run || !Near())
        {
            yield return 0;
        }
        switch (type)
        {
            case ItemMoveType.GuindLeft:
            case ItemMoveType.GuindRight:
            case ItemMoveType.GuindUp:
            case ItemMoveType.GuindDown:
                Fight_Guind.instance.Open(type);
                yield break;
        }
        Vector3 from = transform.localPosition;
        Vector3 to = ComesIn() ? place : place + offset;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            transform.localPosition = Vector3.Lerp(from, to, t / time);
            yield return 0;
        }
        transform.localPosition = to;
    }
}
