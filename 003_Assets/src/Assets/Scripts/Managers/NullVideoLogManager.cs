namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Video log used when AppConfig.EnableVideoLog is off: records nothing.
    /// </summary>
    public class NullVideoLogManager : IVideoLogManager
    {
        public void StartRecord()
        {
        }

        public void StopRecord()
        {
        }

        public void PauseRecord()
        {
        }

        public void ResumeRecord()
        {
        }

        public string GetLastVideoPath()
        {
            return null;
        }
    }
}
