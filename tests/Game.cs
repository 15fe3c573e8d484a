using System;
using System.IO;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the host does: a fresh engine on the shipped data (copied beside the tests)
/// and an empty persistent folder.
/// </summary>
internal static class Game
{
    public const string MenuScene = "MobileMenuScene";

    public static string DataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

    public static string StreamingAssets => Path.Combine(DataPath, "StreamingAssets");

    /// <summary>
    /// The persistent folder of this test run. ApiManager keeps the path it first sees for the whole process
    /// (its static constructor, which also makes the Save folder), so every test uses this one folder.
    /// </summary>
    public static readonly string Persistent = Path.Combine(Path.GetTempPath(), "classroom-tests", Guid.NewGuid().ToString("N"));

    /// <summary>A fresh engine on the shipped data with the persistent folder emptied; returns that folder.</summary>
    public static string NewEngine()
    {
        StandIn.Player.Reset();
        if (Directory.Exists(Persistent))
        {
            Directory.Delete(Persistent, true);
        }

        Directory.CreateDirectory(Path.Combine(Persistent, "Save"));
        StandIn.Player.Configure(DataPath, StreamingAssets, Persistent);
        return Persistent;
    }

    /// <summary>
    /// A copy of the shipped StreamingAssets (in a new folder of the persistent one, so no path KarmaUtils has cached
    /// points into it) that the engine reads from now on, for a test that changes the data; returns its path.
    /// </summary>
    public static string CopyStreamingAssets()
    {
        var streaming = Path.Combine(Persistent, "StreamingAssets-" + Guid.NewGuid().ToString("N"));
        foreach (var file in Directory.GetFiles(StreamingAssets, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(streaming, Path.GetRelativePath(StreamingAssets, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }

        StandIn.Player.Configure(DataPath, streaming, Persistent);
        return streaming;
    }

    /// <summary>The boot scene's scripts on a GameObject, run until the menu scene is loaded.</summary>
    public static void Boot()
    {
        KarmaUtils.CachedEnvironments.Clear();
        KarmaUtils.CachedEnvironmentIcons.Clear();
        var boot = new GameObject("Loader");
        boot.AddComponent<KarmaResources>();
        boot.AddComponent<Loader>();
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == MenuScene, 3000), "the menu scene was never loaded");
    }

    /// <summary>
    /// Steps frames until done, or until 10 s have passed: for work the game does on a worker thread (a scenario is
    /// parsed there), which frames alone don't advance.
    /// </summary>
    public static bool RunUntilInRealTime(Func<bool> done)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
        {
            StandIn.Player.Frame();
            System.Threading.Thread.Sleep(1);
        }

        return done();
    }
}
