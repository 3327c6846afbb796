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
                Engine.Spawn(
                    "GameSetting GameSetting",
                    "FightState FightState",
                    "FightScene FightScene",
                    "Player PlayerController_Fight ItemEffectManger",
                    "Speed SpeedScript",
                    "Record GameRecord",
                    "Sound Fight_SoundManger",
                    "Camera CameraMove",
                    "PresetPool PresetPool",
                    "Fight_UI Fight_UI",
                    "NetWait NetWait");
                break;
        }
    }
}
