// Stand-in for the Unity engine (UnityEngine.Application): the data folders set by StandIn.Player.Configure; a desktop player outside the editor.
namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath { get; private set; } = "";

        public static string streamingAssetsPath { get; private set; } = "";

        public static string persistentDataPath { get; private set; } = "";

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return false; } }

        internal static void SetPaths(string data, string streamingAssets, string persistentData)
        {
            dataPath = data;
            streamingAssetsPath = streamingAssets;
            persistentDataPath = persistentData;
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit() { Debug.Log("Application.Quit"); }
    }
}
