/*
 * Revive offer after a death. In FightType 3 or 4 it goes straight to the result screen. Otherwise
 * it stops the music and note pickup, prices the revive from the static revive count and starts a
 * five-second countdown. resugence pays the notes and revives, or opens the result screen if the
 * player cannot pay. dead, also reached when the countdown ends, opens the result screen without
 * paying.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class Fight_Resurgence : MonoBehaviour {
    [SerializeField]
    private Text require;
    [SerializeField]
    private Text mi;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text timetext;
    private float time;
    private bool load;
     /// <summary>
     /// Static, so the count is kept across instances and raises the price of later revives.
     /// </summary>
     public static int count;
    private int requirenum;
    int num;
    private const int maxNum = 4800;
    public void Open(int value)
    {
        if (GameCache.FightType == 3 || GameCache.FightType == 4)
        {
            Fight_UI.instance.OpenWin();
            return;
        }
        else
        {
            Fight_SoundManger.instance.Stop();
            NoteGet.instance.act(false);
            // The price doubles from 600 with each revive: count 1 gives 600, 2 gives 1200, and 4
            // gives 4800, the cap. Count 0 gives 300. Once requirenum reaches the cap it is not
            // recomputed.
            if (requirenum < maxNum)
            {
                requirenum = (int)(Mathf.Pow(2, count - 1) * 600);
                if (requirenum > maxNum)
                    requirenum = maxNum;
            }
            require.text = "X" + requirenum;
            load = true;
            mi.text = value + "m";
            timetext.text = Tool.GetString("倒计时:{0}s",5);
            icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, GameCache.user.wing.ToString());
            gameObject.SetActive(true);
            num = 5;
            // Cal first runs after one second on scaled time and shows 4, 3, 2, 1; the fifth tick
            // calls dead.
            InvokeRepeating("Cal", 1, 1);
        }
        System.GC.Collect();
    }

    private void Cal()
    {
        num -= 1;
        if (num <= 0)
        {
            dead();
        }
        else
        {
            timetext.text = Tool.GetString("倒计时:{0}s",num);
        }
    }

    public void resugence()
    {
        if (GameCache.user.Note < requirenum)
        {
            gameObject.SetActive(false);
            Fight_UI.instance.OpenWin();
            // Cancelling stops the countdown, so dead does not run later.
            CancelInvoke("Cal");
            return;
        }
        NoteGet.instance.act(true);
        // The count rises before paying, so the next Open quotes the doubled price.
        count++;
        GameCache.user.UseNote(requirenum);
        SDKUnityCore.DP_UseCurrency("复活", "音符", requirenum);     
        LocalServer.Instance.SetModel("User", GameCache.user);
        Fight_SoundManger.instance.SubFx("70011");
        Fight_SoundManger.instance.Go();
        gameObject.SetActive(false);
        GameRecord.instance.UpResurTime();
        FightScene.instance.Resurgence();
        CancelInvoke("Cal");
    }
    public void dead()
    {
        CancelInvoke("Cal");
        gameObject.SetActive(false);
        Fight_UI.instance.OpenWin();
    }
}
