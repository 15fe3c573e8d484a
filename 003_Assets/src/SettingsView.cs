/*
 * Sets up the settings panel in Awake. It sets the panel type and localized title, binds two
 * sliders to AudioManager levels, and shows the chat-notification toggle only when connected to
 * the network.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsView : Assets.Scripts.UI.UIElement
{
    public Slider MasterAudioSlider;
    public Slider LessonMethodsAudioSlider;
    public Text TextSettingsLabel;
    public Toggle DisableChatNotificationsToggle;
    void Awake()
    {
        Type = PanelTypes.Settings;

        TextSettingsLabel.text = Localizer.Instance.GetString(StringId.TEXT_SETTINGS);

        // The toggle is optional on this view, so a missing reference is skipped.
        if (DisableChatNotificationsToggle != null)
        {
            bool isNetwork = Assets.Scripts.KarmaNetwork.IsConnected;

            DisableChatNotificationsToggle.gameObject.SetActive(isNetwork);

            // The listener is added only when networked, so the hidden toggle in offline play
            // never reaches InterfaceManager.
            if (isNetwork)
            {
                DisableChatNotificationsToggle.onValueChanged.AddListener(
                    disableNotifications =>
                    {
                        KarmaManagers.InterfaceManager.ChatNotificationSettingChanged(disableNotifications);
                    });
            }
        }

        // Each slider is set from AudioManager before its listener is added, so this initial
        // assignment does not write the value back.
        MasterAudioSlider.value = AudioManager.Instance.MasterAudioLevel;

        MasterAudioSlider.onValueChanged.AddListener((soundLevel) =>
        {
            AudioManager.Instance.MasterAudioLevel = soundLevel;
        });

        // The lesson-method channel uses the raw get/set pair, keyed by the same constant in both
        // directions.
        LessonMethodsAudioSlider.value = AudioManager.Instance.GetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD);

        LessonMethodsAudioSlider.onValueChanged.AddListener((soundLevel) =>
        {
            AudioManager.Instance.SetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD, soundLevel);
        });
    }
}
