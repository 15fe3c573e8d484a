/*
 * Shows the current scenario's name in capitals and opens the scenario info panel on click, once
 * Initialize receives the game state.
 */
using System.Globalization;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TopScenarioPanelController : UIElement
{
    public Text ScenarioNameLabel;
    public Button ShowInfoButton;

    private GameState _gameState;

    public void Initialize(GameState gs)
    {
        _gameState = gs;

        // Upper-cased with the localizer's current culture, so language-specific casing rules
        // apply.
        ScenarioNameLabel.text = _gameState.Scenario.ReadableName.ToUpper(
            new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false)
        );

        ShowInfoButton.onClick.AddListener(() => KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.ScenarioInfoPanel, null));
    }
}
