// Stand-in for the Unity player itself: the one class outside Unity's API; the host and the tests set the data folders and step the frames with it.
using System;
using UnityEngine;

namespace StandIn
{
    public static class Player
    {
        public static float DeltaTime { get; set; } = 0.02f;

        public static void Configure(string dataPath, string streamingAssetsPath, string persistentDataPath)
        {
            Application.SetPaths(dataPath, streamingAssetsPath, persistentDataPath);
        }

        public static void Frame() { Engine.Frame(); }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        // An asset that only the Unity editor holds, built in code by a test, for Resources.Load(path) to find. A GameObject
        // becomes a prefab: built inactive (so its scripts don't wake), it leaves the scene and its copies are active.
        public static void AddResource(string path, UnityEngine.Object asset)
        {
            Resources.Add(path, asset);
        }

        // A fresh start: the scene's objects are destroyed at once (DontDestroyOnLoad ones live as long as the player),
        // and time, the active scene and the in-memory PlayerPrefs start over.
        public static void Reset()
        {
            Engine.Reset();
            Time.ResetClocks();
            UnityEngine.SceneManagement.SceneManager.ResetScene();
            PlayerPrefs.Unload();
            Resources.ClearAdded();
        }
    }
}
