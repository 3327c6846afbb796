/*
 * Runs flight as three phases held in type. Phase 1 rises at a fixed 3 per frame for 1.5 s. Phase
 * 2 moves the player high and holds until FightState.FlyTime. Phase 3 descends for one second,
 * after which CheckOver restores running and returns None_ver. InTime is reset at each phase
 * change, so every threshold counts from the start of its phase. FightState.fly and flyChange are
 * set here and read by Motion_Horacal to suppress the camera shake.
 */
using UnityEngine;

public class Motion_Fly : MotionBase
{
    public Motion_Fly() { }

    int type;
    private float lastacY;
    float actime;

    public override void Open(PlayerController_Fight player, CallBack<object> overCB = null)
    {
        base.Open(player, overCB);
        GameItemRule.musicName = "jiangli";
        Fight_SoundManger.instance.NormalMusic();
        FightState.instance.flyChange = true;
        CameraMove.instance.Check = true;
        FightState.instance.fly = true;
        player.animator.Fly();
        player.wingeffect.SetActive(true);
        Fight_UI.instance.Cover("dark");
        Fight_UI.instance.jianglistart.SetActive(true);
        // Phase 1 is the rise; SetMove advances to phases 2 and 3.
        type = 1;
        if (GameCache.user.role == 101)
        {
            Fight_SoundManger.instance.SubFx("101_6");
        }
        else
        {
            Fight_SoundManger.instance.SubFx("102_5");
        }
    }

    public override void SetMove(ref Vector3 moveV)
    {
        base.SetMove(ref moveV);
        switch (type)
        {
            case 1:
                moveV.y = 3f;
                // Checking activeSelf makes the wing appear and FlyStart run just once, at 0.5 s.
                if (InTime > 0.5f && !player.wing.gameObject.activeSelf)
                {
                    player.wing.gameObject.SetActive(true);
                    FightScene.instance.FlyStart();
                }
                if (InTime > 1.5f)
                {
                    InTime = 0;
                    Fight_UI.instance.OpenFly();
                    FightState.instance.flyChange = false;
                    // Keeps x but sets y to 1000 and z to 20. moveV.y is zeroed in the same frame
                    // so the rise's 3 is not applied after the move.
                    player.transform.position = new Vector3(player.transform.position.x, 1000, 20);
                    CameraMove.instance.LockVertical = true;
                    type = 2;
                    moveV.y = 0;
                    if (GameCache.FightType == 5)
                    {
                        Fight_Guind.instance.ShowFly();
                    }
                }
                break;
            case 2:
                if (InTime > FightState.instance.FlyTime)
                {
                    player.wing.gameObject.SetActive(false);
                    player.animator.FlyDown();
                    player.wingeffect.SetActive(false);
                    type = 3;
                    InTime = 0;
                    Fight_UI.instance.Cover("dark");
                    Fight_UI.instance.jiangliend.SetActive(true);
                    FightState.instance.flyChange = true;
                    FightScene.instance.FlyOver();
                }
                break;
            case 3:
                // Descends at half of FlyUpSpeed, scaled by frame time.
                moveV.y = -GameSetting.instance.FlyUpSpeed / 2 * Time.deltaTime;
                break;
        }
    }

    public override PlayerState CheckOver()
    {
        // Only the descent phase can end the motion; checkInput returns None_ver for every touch
        // throughout.
        if (type == 3 && InTime > 1f)
        {
            Wudi.flydown = true;
            FightState.instance.fly = false;
            player.itemeffect.Open(GameItemType.Wudi, 1);
            player.animator.VerticalOver();
            player.FlyOver();
            CameraMove.instance.Check = false;
            Fight_UI.instance.FlyOver();
            FightState.instance.flyChange = false;
            return PlayerState.None_ver;
        }
        return PlayerState.None;
    }

    public override PlayerState checkInput(TouchState touch)
    {
        return PlayerState.None_ver;
    }

    public void CheckFly()
    {

    }
}
