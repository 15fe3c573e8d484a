using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Where the streaming assets are read from: the player's StreamingAssets folder, which
    /// Loader hands on as InterLevelData.StreamingAssetsPath.
    /// </summary>
    public static class MobileStreamingAssets
    {
        public static string Path
        {
            get { return Application.streamingAssetsPath; }
        }
    }
}
