// Stand-in for Unity's video player (UnityEngine.Video.VideoPlayer): holds its url, frame and state; decodes and plays nothing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; }

        public long frame { get; set; }

        public ulong frameCount { get; private set; }

        public bool isPrepared { get; private set; }

        public bool isPlaying { get; private set; }

        public Texture texture { get; private set; }

        public void Prepare()
        {
            // Prepared at once, with frameCount left at 0 and no texture; Unity prepares
            // asynchronously and then fills both.
            isPrepared = true;
        }

        public void Play()
        {
            isPrepared = true;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
            frame = 0;
        }
    }
}
