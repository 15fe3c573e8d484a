// Stand-in for the screen recorder that the video log needs: there is none here, so nothing is recorded and no video is
// reported (GetLastVideoPath gives null, as the log with EnableVideoLog off does).
using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// The video log of a lecture as seen by the given camera; without a screen recorder it records nothing.
    /// </summary>
    public class VideoLogManager : NullVideoLogManager
    {
        public VideoLogManager(GameObject camera)
        {
        }
    }
}
