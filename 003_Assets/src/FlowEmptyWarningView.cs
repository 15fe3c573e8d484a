/*
 * Shows a localized warning dialog whose Yes button calls the OnYesClick delegate and whose No
 * button just hides it; Show and Hide only toggle the GameObject. StagesView hooks OnYesClick and
 * hides the dialog in its own Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FlowEmptyWarningView : MonoBehaviour
{
    public Action OnYesClick;
    public Action OnNoClick;
    public Text NotFullFlowWarningLabel;
    public Text NotFullFlowWarningBody;
    public Button NotFullFlowWarningYesButton;
    public Button NotFullFlowWarningNoButton;

    // Use this for initialization
    private void Start()
    {
        // Start runs only once the GameObject is active, so when it starts hidden, the texts and
        // button listeners are set up on the first Show.
        NotFullFlowWarningLabel.text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance
            .GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.EmptyFlowWarningTitle);
        NotFullFlowWarningBody.text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance
            .GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.EmptyFlowWarningBody);
        NotFullFlowWarningYesButton.GetComponentInChildren<Text>().text = ScenarioManagerLibrary
            .LocalizationNamespace.Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId
                .Yes);
        NotFullFlowWarningNoButton.GetComponentInChildren<Text>().text = ScenarioManagerLibrary.LocalizationNamespace
            .Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.No);
        // OnYesClick is read at click time, so it must hold a handler by then.
        NotFullFlowWarningYesButton.onClick.AddListener(() => { OnYesClick(); });
        NotFullFlowWarningNoButton.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    #region Public Functions

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
