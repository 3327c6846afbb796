/*
 * Player profile, saved as JSON under "User" through LocalServer. Note, Candy, HighScore and
 * LotteryCount are never held as plain numbers: each set picks a new 0–99 key from
 * LocalServer.randomKEY and stores value XOR key, and each get XORs the stored value back.
 */
using UnityEngine;

public class User
{
    public int id;
    public string platformid;
    public string name;
    public int role;
    public int wing;

    private int note;
    private int Key_note;

    public int head;

    private int candy;
    private int Key_candy;

    public int highScore;
    private int Key_highScore;

    public int doubleGold;
    /// <summary>
    /// Stays 0 until TimeTick.GuindOver sets it to 1.
    /// </summary>
    public int newguind;

    private int lotteryCount;
    private int Key_lotteryCount;

    /// <summary>
    /// MainScene hides firstPay at 2 and FirstPayButton at 1.
    /// </summary>
    public int firstReward;

    public int signCount;

    public string nextSignTime;

    public int rankreward;

    public string nextrankTime;

    public int payCount;
    public int giftGet;

    public int Note
    {
        get
        {
            // With Note = 500 and key 37, the stored field is 465, and 465 ^ 37 returns 500.
            return note ^ Key_note;
        }
        set
        {
            Key_note = LocalServer.randomKEY();
            note = value ^ Key_note;
        }
    }

    public int Candy
    {
        get
        {
            return candy ^ Key_candy;
        }
        set
        {
            Key_candy = LocalServer.randomKEY();
            candy = value ^ Key_candy;
        }
    }

    public int HighScore
    {
        get
        {
            return highScore ^ Key_highScore;
        }
        set
        {
            Key_highScore = LocalServer.randomKEY();
            highScore = value ^ Key_highScore;
        }
    }

    public int LotteryCount
    {
        get
        {
            return lotteryCount ^ Key_lotteryCount;
        }
        set
        {
            Key_lotteryCount = LocalServer.randomKEY();
            lotteryCount = value ^ Key_lotteryCount;
        }
    }

    /// <summary>
    /// Raises GameData.MoneyRefresh so MainScene's labels update.
    /// </summary>
    public void UseNote(int value)
    {
        Note -= value;
        GameData.MoneyRefresh();
    }

    /// <summary>
    /// With refresh false, the subtraction happens without the refresh event.
    /// </summary>
    public void UseCandy(int value, bool refresh = true)
    {
        Candy -= value;
        if (refresh)
        {
            GameData.MoneyRefresh();
        }
    }
}
