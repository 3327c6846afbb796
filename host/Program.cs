// The start: plays Unity's part for the game's scripts. It sets the engine stand-in's data paths
// and platform, names each scene's root scripts (Scenes), runs the frame loop printing the game's
// Debug lines, and taps the login button once the boot scene shows it.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
        int frames = 3000;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
        }
        // The game server is the stand-in on this machine unless the setting names another.
        if (Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "http://127.0.0.1:8080/");
        string assets = Path.Combine(Repo(), "Assets");
        Directory.CreateDirectory(data);
        Engine.Configure(assets, data, RuntimePlatform.LinuxPlayer);
        Engine.LogHandler = Console.WriteLine;
        Engine.SceneLoader = name =>
        {
            Console.WriteLine("[host] scene " + name);
            Scenes.Load(name);
        };
        Engine.LoadFirstScene(Scenes.Boot);
        int run = Engine.Run(frames, () => LoginScene.instance != null && LoginScene.instance.login.activeSelf);
        if (LoginScene.instance == null || !LoginScene.instance.login.activeSelf)
        {
            Console.WriteLine("[host] the login button never showed");
            foreach (Exception e in Engine.Errors) Console.WriteLine(e);
            return 1;
        }
        Console.WriteLine("[host] login button shown after " + run + " frames: tapping it");
        LoginScene.instance.RandLogin();
        run += Engine.Run(frames - run);
        PlayerPrefs.Save();
        Console.WriteLine("[host] " + run + " frames, scene " + Application.loadedLevelName + ", "
            + Engine.Errors.Count + " exceptions" + (Engine.QuitRequested ? ", quit" : ""));
        foreach (Exception e in Engine.Errors.GetRange(0, Math.Min(3, Engine.Errors.Count))) Console.WriteLine(e);
        return Engine.Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>The repository folder (where this program was built): Application.dataPath is its Assets folder.</summary>
    public static string Repo()
    {
        foreach (var a in typeof(Program).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
            if (((System.Reflection.AssemblyMetadataAttribute)a).Key == "Repo") return Path.GetFullPath(((System.Reflection.AssemblyMetadataAttribute)a).Value);
        return Directory.GetCurrentDirectory();
    }
}
