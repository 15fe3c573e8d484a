/*
 * Shows a localized message in the singleton box and hides it after a given number of seconds.
 * ShowMessage shows the box, sets the text and restarts the timer; Update adds frame time and
 * hides the box once the timer passes the duration; Close hides it at once.
 */
using Scripts.Utils;
using ScenarioManagerLibrary.LocalizationNamespace;
using TMPro;
using UnityEngine;

public class MobileLessonPlanMessageBox : Singleton<MobileLessonPlanMessageBox>
{
    public GameObject MessageBoxGo;
    public TextMeshProUGUI MessageText;

    private float _timer;
    private float _duration;
    
    private void Update()
    {
        // The timer keeps growing while the box is hidden; only ShowMessage resets it.
        _timer += Time.deltaTime;
        if (_timer > _duration && MessageBoxGo.activeInHierarchy)
        {
            MessageBoxGo.SetActive(false);
        }
    }

    public void ShowMessage(StringId messageId, float duration = 3.0f)
    {
        MessageBoxGo.SetActive(true);
        MessageText.text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(messageId);
        _duration = duration;
        _timer = 0f;
    }

    public void Close()
    {
        MessageBoxGo.SetActive(false);
    }
}
