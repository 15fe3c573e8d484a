/*
 * Builds a quit confirmation panel from scene objects found by name in Awake, fills them with
 * localized strings, and makes the No button close the window. The full warning prompt is used
 * unless the game tier is "Tutorial", which switches to a reduced prompt. Callers then pass the
 * game state to SetGameState, which decides whether the close button is visible, and attach the
 * Yes behaviour through SetYesButtonAction.
 */
using System;

using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;

using ScenarioManagerLibrary.LocalizationNamespace;

using UnityEngine;
using UnityEngine.UI;

public class QuitConfirmationView: UIElement
{
    private GameObject _textQuitConfirmationLabel;
    private GameObject _confirmationText;
    private GameObject _yesButton;
    private GameObject _noButton;
    private GameObject _closeWindowButton;

    private UnityGameState _gameState;

    /// <summary>
    /// Awake can only turn this off, for the Tutorial tier; it never turns it back on.
    /// </summary>
    public bool showWarningInQuitConfirmation = true;

    private void Awake()
    {
        if ( InterLevelData.GameTier == "Tutorial" )
        {
            showWarningInQuitConfirmation = false;
        }

        // GameObject.Find searches the whole scene by name, so these object names must be unique
        // there.
        _textQuitConfirmationLabel = GameObject.Find("Text_QuitConfirmation_Label");

        Type = PanelTypes.QuitConfirmation;
        _confirmationText = GameObject.Find("Text_Confirmation");
        _yesButton = GameObject.Find("Button_Yes");
        _noButton = GameObject.Find("Button_No");
        // Unlike the other objects, the close button is looked up only among this panel's
        // children.
        _closeWindowButton = transform.Find("Close_QuitConfirmation").gameObject;

        if ( showWarningInQuitConfirmation )
        {
            SetConfirmationText(Localizer.Instance.GetString(StringId.QuitConfirmationPromptText));
        }
        else
        {
            SetConfirmationText(Localizer.Instance.GetString(StringId.DeclineQuitRequestReducedPromptText));
        }
        SetYesButtonText(Localizer.Instance.GetString(StringId.AcceptQuitRequestPromptText));
        SetNoButtonText(Localizer.Instance.GetString(StringId.DeclineQuitRequestPromptText));
        _noButton.GetComponent<Button>().onClick.AddListener(() => CloseWindow());

        SetQuitConfirmationLabel(Localizer.Instance.GetString(StringId.QuitConfirmationLabel));
    }

    public void SetGameState(UnityGameState state)
    {
        _gameState = state;

        bool showCloseButtonCondition;

        // With CurrentGameTime 30 and MaxGameTime 60 the close button shows; at 60 or later it is
        // hidden.
        showCloseButtonCondition = _gameState.CurrentGameTime < _gameState.MaxGameTime;

        _closeWindowButton.SetActive(showCloseButtonCondition);
    }

    private void SetQuitConfirmationLabel(string newText)
    {
        _textQuitConfirmationLabel.GetComponent<Text>().text = newText;
    }

    public void SetConfirmationText(string newText)
    {
        _confirmationText.GetComponent<Text>().text = newText;
    }

    public void SetYesButtonText(string newText)
    {
        _yesButton.GetComponentInChildren<Text>().text = newText;
    }

    public void SetNoButtonText(string newText)
    {
        _noButton.GetComponentInChildren<Text>().text = newText;
    }

    public void SetYesButtonAction(Action action)
    {
        // AddListener adds to the existing listeners, so a second call makes one click run both
        // actions.
        _yesButton.GetComponent<Button>().onClick.AddListener(() => action());
    }
}
