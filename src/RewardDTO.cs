/*
 * Pairs an item code with a count. TimeTick.PayOver builds these for GameCache.AddItem.
 */
using UnityEngine;

public class RewardDTO
{
    public int code;
    public int count;

    public RewardDTO()
    {

    }

    public RewardDTO(int code,int count)
    {
        this.code = code;
        this.count = count;
    }


}
