/*
 * Contract for recording video with start, stop, pause and resume, plus the last recording's path.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public interface IVideoLogManager
    {
        void StartRecord();

        void StopRecord();

        void PauseRecord();

        void ResumeRecord();

        string GetLastVideoPath();
    }
}
