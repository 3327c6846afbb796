/*
 * Casts rays forward from the player's z to find the next obstacle the player must react to, the
 * next floor-down block, and music triggers. Block rays reach 20 units past the last entry of
 * disMap, and their hits are sorted by z so the nearest is examined first.
 */
using UnityEngine;

public class Fight_Ray : MonoBehaviour {

    [SerializeField]
    private LayerMask layBlock;
    [SerializeField]
    private LayerMask laymusic;
    void Start()
    {
        rayDis = GameData.disMap[GameData.disMap.Length-1].distance + 20;
    }
    Ray r;
    RaycastHit[] hits;
    int rayDis;
    RaycastHit rh;

    /// <summary>
    /// Casts along the player's lane at height 5; hits on a child collider are resolved to the
    /// parent item. A Roll with obstacle height 2 is returned only when touch is Up with JumpHigh,
    /// or Down; other Roll heights are always returned. A Block returns null on Down; on Up it is
    /// returned unless its height is 2 without JumpHigh, which returns null. In any other touch
    /// state the Block is skipped.
    /// </summary>
    public GameItem CheckBlockVer(PlayerController_Fight player,out float outpoint)
    {
        r = new Ray(new Vector3(player.transform.position.x, 5, player.transform.position.z), Vector3.forward);
        hits = Physics.RaycastAll(r, rayDis, layBlock);
        System.Array.Sort(hits, (a, b) => a.point.z.CompareTo(b.point.z));
        for (int i = 0; i < hits.Length; i++)
        {
            GameItem item = hits[i].collider.GetComponent<GameItem>();
            if (!item)
            {
                continue;
            }
            if (item.parentItem != null)
            {
                item = item.parentItem;
            }
            if (item.type == GameItemType.Roll)
            {
                if (GameData.obstacleMap[item.id].height == 2 )
                {
                    if (FightState.instance.touchState == TouchState.Up)
                    {
                        if (FightState.instance.JumpHigh)
                        {
                            outpoint = hits[i].point.z;
                            return item;
                        }
                    }
                    else if (FightState.instance.touchState == TouchState.Down)
                    {
                        outpoint = hits[i].point.z;
                        return item;
                    }
                }
                else
                {
                    outpoint = hits[i].point.z;
                    return item;
                }
                // The nearest Roll always ends the scan, even when it is not returned.
                break;
            }
            else if (item.type == GameItemType.Block)
            {
                if (FightState.instance.touchState == TouchState.Down)
                {
                    outpoint = 0;
                    return null;
                }
                else if (FightState.instance.touchState == TouchState.Up)
                {
                    if (GameData.obstacleMap[item.id].height == 2)
                    {
                        if (FightState.instance.JumpHigh)
                        {
                            outpoint = hits[i].point.z;
                            return item;
                        }
                        else
                        {
                            outpoint = 0;
                            return null;
                        }
                    }
                    else
                    {
                        outpoint = hits[i].point.z;
                        return item;
                    }
                }
            }
        }
        outpoint = 0;
        return null;
    }

    /// <summary>
    /// Casts along x 0 below ground level at y -10 and returns the first DownBlock, ignoring other
    /// item types.
    /// </summary>
    public GameItem CheckBlockFloorDown(PlayerController_Fight player, out float outpoint)
    {
        r = new Ray(new Vector3(0, -10, player.transform.position.z), Vector3.forward);
        hits = Physics.RaycastAll(r, rayDis, layBlock);
        System.Array.Sort(hits, (a, b) => a.point.z.CompareTo(b.point.z));
        for (int i = 0; i < hits.Length; i++)
        {
            GameItem item = hits[i].collider.GetComponent<GameItem>();
            if (!item)
            {
                continue;
            }
            if (item.type == GameItemType.DownBlock)
            {
                outpoint = hits[i].point.z;
                return item;
            }
        }
        outpoint = 0;
        return null;
    }

    /// <summary>
    /// Checks three lanes in order (x 0, 15, -15) up to twice the current speed and returns the
    /// first music trigger found.
    /// </summary>
    public MusicTrigger CheckMusic(PlayerController_Fight player)
    {
        r = new Ray(new Vector3(0, 5, player.transform.position.z), Vector3.forward);
        if (Physics.Raycast(r, out rh, SpeedScript.instance.Speed * 2, laymusic))
        {
            MusicTrigger item = rh.collider.GetComponent<MusicTrigger>();
            if (item != null)
            {
                return item;
            }
        }
        r = new Ray(new Vector3(15, 5, player.transform.position.z), Vector3.forward);
        if (Physics.Raycast(r, out rh, SpeedScript.instance.Speed * 2, laymusic))
        {
            MusicTrigger item = rh.collider.GetComponent<MusicTrigger>();
            if (item != null)
            {
                return item;
            }
        }
        r = new Ray(new Vector3(-15, 5, player.transform.position.z), Vector3.forward);
        if (Physics.Raycast(r, out rh, SpeedScript.instance.Speed * 2, laymusic))
        {
            MusicTrigger item = rh.collider.GetComponent<MusicTrigger>();
            if (item != null)
            {
                return item;
            }
        }
        return null;
    }
}
