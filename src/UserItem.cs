/*
 * Item stack keyed by itemId in GameCache.items. Count is masked like User's currencies, with a
 * fresh 0–99 XOR key on every set.
 */
using UnityEngine;

public class UserItem
{
    public int id;
    public int itemId;
    private int count;
    private int Key_count;

    public int Count
    {
        get
        {
            return count ^ Key_count;
        }
        set
        {
            Key_count = LocalServer.randomKEY();
            count = value ^ Key_count;
        }
    }

}
