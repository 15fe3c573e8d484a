// Stand-in for the Unity engine (UnityEngine.AudioClip, UnityEngine.AudioSource): holds clip and settings; plays nothing (no clip has decoded samples here, so a clip lasts 0 s).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        double endTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }

        public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeExact < endTime); } }

        public void Play()
        {
            playing = clip != null;
            if (clip != null) endTime = Time.realtimeExact + clip.length;
        }

        public void PlayOneShot(AudioClip oneShot) { }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }

        public void UnPause() { playing = clip != null && (loop || Time.realtimeExact < endTime); }
    }
}
