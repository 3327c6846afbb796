/*
 * Represents one track segment. Open records the segment's end z in last, then spawns pooled floor
 * pieces and afterwards obstacles over several frames, parenting each under this object shifted
 * back by selfdis. FightScene calls Check to ask whether the player is near the end (type 0) or
 * past it (type 1). Close returns the pieces to the pool by clearing IsUsing and destroys the
 * object, either at once or after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightTriggerObj : MonoBehaviour
{

    private Transform target;
    private float last;
    private float selfdis = 0;
    private List<RuleObject> objlists;
    private int type = 0;
    public bool isfly = false;
    List<PresetObjet> floorlist = new List<PresetObjet>();
    List<PresetObjet> obstallist = new List<PresetObjet>();
    /// <summary>
    /// last is the world z of the segment's end: a segment at z 1200 with length 600 gives 1800.
    /// </summary>
    public void Open(Transform player, int leght, List<RuleObject> objs, List<RuleObject> floorobjs, float selfdis = 0)
    {
        target = PlayerController_Fight.instance.transform;
        this.selfdis = selfdis;
        type = 0;
        last = transform.position.z + leght;
        objlists = objs;
        StartCoroutine(createFloor(floorobjs));
    }
    /// <summary>
    /// Floor pieces are placed one per frame after a one-frame wait; only then does obstacle
    /// spawning start.
    /// </summary>
    IEnumerator createFloor(List<RuleObject> floorobjs)
    {
        yield return 0;
        for (int i = 0; i < floorobjs.Count; i++)
        {
            yield return StartCoroutine(SetItem(floorobjs[i], true));
            yield return 0;
        }
        StartCoroutine(create());
    }
    /// <summary>
    /// In a fly segment, spawning stops at the first item whose world z (segment z + item z -
    /// selfdis) lies beyond flydis. Between items it waits one frame every 15th item in the air and
    /// every 8th on the ground, counting from item 0.
    /// </summary>
    IEnumerator create()
    {
        for (int i = 0; i < objlists.Count; i++)
        {
            if (isfly)
            {
                if (transform.position.z + objlists[i].position.z - selfdis > FightState.instance.flydis)
                {
                    yield break;
                }
            }
            yield return StartCoroutine(SetItem(objlists[i], false));
            if (isfly)
            {
                if (i % 15 == 0)
                {
                    yield return 0;
                }
            }
            else
            {
                if (i % 8 == 0)
                {
                    yield return 0;
                }
            }
        }
    }
    /// <summary>
    /// Waits a frame after taking the pooled object; the local position subtracts selfdis, so an
    /// item at batch z 1500 in the bucket with offset 1200 lands at local z 300.
    /// </summary>
    IEnumerator SetItem(RuleObject item, bool floor)
    {
        PresetObjet obj = PresetPool.instance.GetObj(item.id, null);
        if (obj != null)
        {
            yield return 0;
            if (obj.transform != null)
            {
                obj.transform.SetParent(transform);
            }
            else
            {
                // The pooled object lost its transform during the wait; a second one is fetched
                // and placed instead.
                obj = PresetPool.instance.GetObj(item.id, null);
                obj.transform.SetParent(transform);
            }
            obj.transform.localPosition = item.position - Vector3.forward * selfdis;
            if (obj.itemSc != null)
            {
                obj.itemSc.reset();
            }
            if (floor)
            {
                floorlist.Add(obj);
            }
            else
            {
                obstallist.Add(obj);
            }
        }
    }

    /// <summary>
    /// Floor pieces are released at once; obstacles are released at once only with clearNow,
    /// otherwise after one second.
    /// </summary>
    public void Close(bool clearNow)
    {
        for (int i = 0; i < floorlist.Count; i++)
        {
            floorlist[i].IsUsing = false;
        }
        if (clearNow)
        {
            for (int i = 0; i < obstallist.Count; i++)
            {
                obstallist[i].IsUsing = false;
            }
            Destroy(gameObject);

        }
        else
        {
            StartCoroutine(clear());
        }
    }
    IEnumerator clear()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < obstallist.Count; i++)
        {
            obstallist[i].IsUsing = false;
        }
        Destroy(gameObject);
    }



    /// <summary>
    /// Fly segments answer only while FightState.fly is set. Type 0 is true within 1100 units of
    /// the end in the air and 500 on the ground: with last 1800 and the player at z 1350 the gap is
    /// 450, so a ground segment returns true. Type 1 is true more than 100 units past the end and
    /// also closes the segment.
    /// </summary>
    public bool Check(int type)
    {
        bool result = false;
        if (isfly)
        {
            if (!FightState.instance.fly)
            {
                return result;
            }
            if (type == 0)
            {
                if (last - target.position.z < 1100)
                {
                    result = true;
                }
            }
            else if (type == 1)
            {
                if (target.position.z - last > 100)
                {
                    this.Close(false);
                    result = true;
                }
            }
        }
        else
        {
            if (type == 0)
            {
                if (last - target.position.z < 500)
                {
                    result = true;
                }
            }
            else if (type == 1)
            {
                if (target.position.z - last > 100)
                {
                    this.Close(false);
                    result = true;
                }
            }
        }
        return result;
    }
}
