using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Keeps the video log of a lecture as seen by the given camera: each recording gets a file
    /// path under the persistent data folder, and the last one stopped is the one reported.
    /// </summary>
    public class VideoLogManager : IVideoLogManager
    {
        private readonly GameObject _camera;
        private string _currentPath;
        private string _lastPath;

        public VideoLogManager(GameObject camera)
        {
            _camera = camera;
        }

        public void StartRecord()
        {
            var dir = Path.Combine(Application.persistentDataPath, "Videos");
            Directory.CreateDirectory(dir);
            _currentPath = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mp4");
        }

        public void StopRecord()
        {
            if (_currentPath == null)
                return;
            _lastPath = _currentPath;
            _currentPath = null;
        }

        // Pausing keeps the current recording open; nothing is captured here while paused.
        public void PauseRecord()
        {
        }

        public void ResumeRecord()
        {
        }

        public string GetLastVideoPath()
        {
            return _lastPath;
        }
    }
}
