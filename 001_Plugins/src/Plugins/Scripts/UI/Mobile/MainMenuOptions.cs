/*
 * Sets up the options menu. The Options button toggles the options panel, and a pair of sound
 * buttons reflects and switches the sound state. The initial state comes from the MasterAudio
 * player pref, with any value above zero counting as on. Clicking either button sets the master
 * and lesson-method levels to 100 or 0, saves them through AudioManager, and swaps which button is
 * visible.
 */
using Plugins.Scripts.UI.Mobile;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class MainMenuOptions : MonoBehaviour
    {
        public Button Options;
        public GameObject OptionsPanel;
        public Button MuteSoundButton;
        public Button SoundOnButton;
        public Button FeedbackButton;

        public Button QuitButton;


        private void Start()
        {
            ApplicationConfig appConfig = InterLevelData.AppConfig;
           
            if (Options)
            {
                Options.onClick.AddListener(() =>
                {
                    if (OptionsPanel.gameObject.activeInHierarchy)
                    {
                        OptionsPanel.gameObject.SetActive(false);
                    }
                    else
                    {
                        OptionsPanel.gameObject.SetActive(true);
                    }
                });
            }

            // Defaults to 1 when the pref is absent, so sound starts on.
            var masterAudioVolume = PlayerPrefs.GetFloat("MasterAudio", 1f);
            bool masterAudioIsOn = masterAudioVolume > 0;
            // Only one button is visible at a time. MuteSoundButton shows while muted and turns
            // sound on; SoundOnButton shows while sound is on and mutes it.
            MuteSoundButton.gameObject.SetActive(!masterAudioIsOn);
            SoundOnButton.gameObject.SetActive(masterAudioIsOn);

            MuteSoundButton.onClick.AddListener(() =>
            {
                AudioManager.Instance.MasterAudioLevel = 100f;
                AudioManager.Instance.SetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD, 100f);
                AudioManager.Instance.SaveVolumeStates();

                MuteSoundButton.gameObject.SetActive(false);
                SoundOnButton.gameObject.SetActive(true);
            });

            SoundOnButton.onClick.AddListener(() =>
            {
                AudioManager.Instance.MasterAudioLevel = 0f;
                AudioManager.Instance.SetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD, 0f);
                AudioManager.Instance.SaveVolumeStates();

                MuteSoundButton.gameObject.SetActive(true);
                SoundOnButton.gameObject.SetActive(false);
            });
        }
    }
}
