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
                    "TimeTick TimeTick enterNew=False LocalServer MissionManager",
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
                // rows) and the player with its controller, animator and item effects.
                Engine.Spawn(
                    "GameSetting GameSetting",
                    "FightState FightState",
                    "FightScene FightScene FlyTrigger=@FlyTrigger musicTrigger=@MusicTrigger",
                    "FlyTrigger FreshTrigger type=5 BoxCollider",
                    "MusicTrigger FreshTrigger type=4 BoxCollider",
                    "Player PlayerController_Fight CharacterController PlayerAnimator",
                    "Speed SpeedScript",
                    "Record GameRecord",
                    "Sound Fight_SoundManger",
                    "Camera CameraMove PlayerStart",
                    "BackGround BackGroundObj",
                    "PresetPool PresetPool",
                    "ItemFly ItemFlyManager",
                    "Fight_UI Fight_UI useitems=3 worldWait=@WorldWait effectGridPreset=@EffectGrid",
                    "Win Fight_WinPage",
                    "-Reward Fight_Reward",
                    "-Resurgence Fight_Resurgence",
                    "-Pause Fight_PausePage",
                    "-WorldWait",
                    "-EffectGrid Fight_EffectGrid",
                    "Touch TouchInput",
                    "Tip Fight_Tip",
                    "MissionTip Fight_MissionTip",
                    "GetItem Fight_GetItem",
                    "World Fight_UIWorld grid=4",
                    "AI1 Fight_AI colors=2",
                    "AI2 Fight_AI colors=2",
                    "AI3 Fight_AI colors=2",
                    "AI4 Fight_AI colors=2",
                    "Friend Fight_Friend rankitems=2",
                    "TipMessage TipMessage",
                    "ImageShow ImageShow",
                    "NetWait NetWait");
                break;
        }
    }
}
