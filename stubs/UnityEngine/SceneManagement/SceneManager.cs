// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads at the end of the frame; no scene files, a loaded scene holds what code puts in it.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("");
        static string pending;
        static AsyncOperation pendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        /// <summary>
        /// Any scene name loads here, unlike Unity, which logs an error and loads nothing for a
        /// scene not in the build settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void RunPendingLoad()
        {
            if (pending == null) return;
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null;
            Engine.DestroyScene();
            active = new Scene(name);
            op.isDone = true;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetScene()
        {
            active = new Scene("");
            pending = null;
        }
    }
}
