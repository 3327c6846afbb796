using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the game in this process: the engine stand-in and every static of the game's
/// scripts set back as at launch, with the player's data in the given folder.
/// </summary>
public static class Start
{
    public static string Repo { get { return Program.Repo(); } }

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static void Fresh(string persistentDataPath, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        // No test reaches the fixed server address: unless a test starts the server stand-in and
        // points the setting at it, posts go to a closed port on this machine.
        if (Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "http://127.0.0.1:9/");
        Engine.Reset();
        Engine.SceneLoader = null;
        // The platform first: static constructors read it (SDKUnityCore takes the activity on Android).
        Engine.Configure(Path.Combine(Repo, "Assets"), persistentDataPath, platform);
        foreach (Type t in typeof(GameCache).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition || t.TypeInitializer == null && t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Length == 0) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) Rerun(t);
        }
    }

    /// <summary>Runs the type's static constructor again.</summary>
    static void Rerun(Type t)
    {
        var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, t.TypeInitializer);
        il.Emit(OpCodes.Ret);
        rerun.Invoke(null, null);
    }

    /// <summary>
    /// The running game on another platform, with the same folders, as if it had been launched there:
    /// the static constructor that reads the platform runs again (SDKUnityCore takes the activity).
    /// </summary>
    public static void Platform(RuntimePlatform platform)
    {
        Engine.Configure(Application.dataPath, Application.persistentDataPath, platform);
        Rerun(typeof(SDKUnityCore));
    }

    /// <summary>A new start of the player, as the host makes it, up to the login button.</summary>
    public static void Boot(string persistentDataPath, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Fresh(persistentDataPath, platform);
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadFirstScene(Scenes.Boot);
        Engine.Run(600, () => LoginScene.instance.login.activeSelf);
    }

    /// <summary>
    /// The player's tap on the login button, then a few frames of the scene it opens. A new player's
    /// first login goes to the tutorial run; tests that are not about it turn it off, and so go to the lobby.
    /// </summary>
    public static void Login(bool tutorial = false)
    {
        TimeTick.instance.enterNew = tutorial;
        LoginScene.instance.RandLogin();
        Engine.Run(5);
    }
}
