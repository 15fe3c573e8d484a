/*
 * Plays two button click sounds through this object's AudioSource. The clips and source are
 * static, so every Awake overwrites them and the static methods use whichever instance woke last.
 */
namespace Assets.Scripts
{
    using UnityEngine;

    public class PlayButtonSound : MonoBehaviour
    {
        private static AudioClip sound1;
        private static AudioClip sound2;
        private static AudioSource audioSource;

        private void Awake()
        {
            sound1 = KarmaResources.Load<AudioClip>(PrefabType.ButtonSound1);
            sound2 = KarmaResources.Load<AudioClip>(PrefabType.ButtonSound2);
            audioSource = GetComponent<AudioSource>();
        }

        public void PlaySound1()
        {
            // Plays only when the clip loaded and the source component exists.
            if (sound1 != null && audioSource)
            {
                audioSource.PlayOneShot(sound1);
            }
        }

        public void PlaySound2()
        {
            audioSource.PlayOneShot(sound2);
        }

        public static void PlaySound1Static()
        {
            audioSource.PlayOneShot(sound1);
        }

        public static void PlaySound2Static()
        {
            audioSource.PlayOneShot(sound2);
        }
    }
}
