using System;
using System.IO;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the Unity player's part and no more. It points the engine stand-in at the shipped data
/// and a writable folder, puts the boot scene's scripts (KarmaResources and Loader) on GameObjects and steps
/// frames until the menu scene is loaded, printing the engine log.
/// Usage: Host [persistent-data-folder]   (default: "persistent" beside the program)
/// </summary>
public static class Program
{
    private const string MenuScene = "MobileMenuScene";
    private const int MaxFrames = 3000;

    public static int Main(string[] args)
    {
        var dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        var persistentPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "persistent");
        Directory.CreateDirectory(persistentPath);
        StandIn.Player.Configure(dataPath, Path.Combine(dataPath, "StreamingAssets"), persistentPath);

        var boot = new GameObject("Loader");
        boot.AddComponent<KarmaResources>();
        boot.AddComponent<Loader>();

        // A script that throws during startup stops the chain that loads the menu, so the scene is never reached.
        if (!StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == MenuScene, MaxFrames))
        {
            Console.Error.WriteLine("Startup never reached " + MenuScene + ".");
            return 1;
        }

        Console.WriteLine("Reached " + MenuScene + " after " + Time.frameCount + " frames; data saved under " + persistentPath);
        return 0;
    }
}
