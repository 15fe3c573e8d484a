using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public Button MuteSoundButton;
    public Button SoundOnButton;
    // Start is called before the first frame update
    void Start()
    {
        // A stored 0 means muted and any positive level means sound on. With nothing stored, it
        // defaults to 1, which is on.
        var masterAudioLevel = PlayerPrefs.GetFloat("MasterAudio", 1.0f);//if it's 0.0 this means the sound was already muted. if it was 1.0 or some other value greater than 0 then it's not muted
        var isPositive = masterAudioLevel > 0.0f;
        // MuteSoundButton is visible while muted, and pressing it turns sound on. SoundOnButton
        // does the reverse.
        MuteSoundButton.gameObject.SetActive(!isPositive);
        SoundOnButton.gameObject.SetActive(isPositive);

        MuteSoundButton.onClick.AddListener(() => {
            AudioManager.Instance.MasterAudioLevel = 100.0f;
            AudioManager.Instance.SetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD, 100.0f );
            AudioManager.Instance.SaveVolumeStates();
            MuteSoundButton.gameObject.SetActive(false);
            SoundOnButton.gameObject.SetActive(true);
        });

        SoundOnButton.onClick.AddListener(() => {
            AudioManager.Instance.MasterAudioLevel = 0.0f;
            AudioManager.Instance.SetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD, 0.0f);
            AudioManager.Instance.SaveVolumeStates();
            MuteSoundButton.gameObject.SetActive(true);
            SoundOnButton.gameObject.SetActive(false);
        });
    }

}
