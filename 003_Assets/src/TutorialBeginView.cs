/*
 * Start screen that offers free roam or the tutorial. It registers as the TutorialBegin panel,
 * localizes the header and free-roam label, and lets callers attach the action each button runs.
 */
using System;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine.UI;

public class TutorialBeginView : UIElement {
    public Text Header;
    public Button FreeRoamButton;
    public Button BeginTutorialButton;

    private void Awake() {
        Type = PanelTypes.TutorialBegin;
    }

    private void Start() {
        Header.text = Localizer.Instance.GetString(StringId.TutorialSelectScreenHeader);
        FreeRoamButton.GetComponentInChildren<Text>().text =
            Localizer.Instance.GetString(StringId.TutorialFreeRoamButton);
    }

    /// <summary>
    /// Each call adds another listener, so repeated calls make one click run every action that was
    /// supplied.
    /// </summary>
    public void SetFreeRoamButtonAction(Action action) {
        FreeRoamButton.onClick.AddListener(() => {
            action();
        });
    }

    public void SetBeginTutorialButtonAction(Action action) {
        BeginTutorialButton.onClick.AddListener(() => {
            action();
        });
    }
}
