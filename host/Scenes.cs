using UnityEngine;

/// <summary>
/// The scenes' root objects, as the engine would read them from the scene files: one line per
/// object, its name then its scripts (Engine.Build's format).
/// </summary>
public static class Scenes
{
    public const string Boot = "boot";

    public static void Load(string name)
    {
        switch (name.ToLowerInvariant())
        {
            case Boot:
                Engine.Spawn(
                    "Check CheckScene",
                    "Login LoginScene",
                    "TimeTick TimeTick LocalServer MissionManager",
                    "Umeng UmengManager",
                    "NetWait NetWait");
                break;
            case "main":
                Engine.Spawn(
                    "Main MainScene",
                    "Canvas GameUI",
                    "TipMessage TipMessage",
                    "NetWait NetWait",
                    "ImageShow ImageShow");
                break;
            case "run":
                // The run ("run", and "Run" as the races and PK load it): the HUD's pages that
                // its scripts find by type (results, chests, PK result, race panel with its four
                // rows), the player with its controller and animator, and the triggers the road
                // moves to where a flight starts and where the ground music starts again.
                Engine.Spawn(
                    "GameSetting GameSetting leftPosition=15 turnSpeed=75 turnUpSpeed=20 Gravity=100 rolltime=0.5 DropAcc=300 TouchLimit=30",
                    "FightState FightState",
                    "FightScene FightScene FlyTrigger=FreshTrigger FlyTrigger.type=5 musicTrigger=FreshTrigger musicTrigger.type=4",
                    "Player PlayerController_Fight JumpOne=0:0,0.25:1.5 JumpHigh=0:0,0.35:3 FlyUp=0:0,1.5:13.5 CharacterController PlayerAnimator",
                    "Speed SpeedScript",
                    "Record GameRecord",
                    "Sound Fight_SoundManger",
                    "Camera CameraMove PlayerStart",
                    "BackGround BackGroundObj",
                    "PresetPool PresetPool",
                    "ItemFly ItemFlyManager",
                    "Fight_UI Fight_UI useitems=3 useitems[0].id=30004 useitems[0].type=SuperShoe useitems[0].cooling=10 useitems[1].id=30005 useitems[1].type=Magnet useitems[1].cooling=10 useitems[2].id=30006 useitems[2].type=Wudi useitems[2].cooling=5 resurgencePage.activeSelf=False pausePage.activeSelf=False worldWait.activeSelf=False effectGridPreset=Fight_EffectGrid effectGridPreset.activeSelf=False",
                    "Win Fight_WinPage",
                    "Reward Fight_Reward",
                    "Friend Fight_Friend rankitems=2",
                    "World Fight_UIWorld grid=4 grid.colors=2",
                    "Touch TouchInput uplimit=45 downlimit=135",
                    "Tip Fight_Tip",
                    "MissionTip Fight_MissionTip",
                    "GetItem Fight_GetItem",
                    "TipMessage TipMessage",
                    "ImageShow ImageShow",
                    "NetWait NetWait");
                break;
        }
    }
}
