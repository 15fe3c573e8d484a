/*
 * Shows the selected scenario's title when the view is enabled and registers StartGame as the menu
 * navigator's next action, which starts the scenario in InterLevelData.UnityGameState through a
 * coroutine.
 */
using Assets.Scripts;
using ScenarioManagerLibrary;
using UI.MobileUI;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class ScenarioDetailsView : MonoBehaviour
    {
        [SerializeField]
        Text _title = null;
        string _scenarioName = string.Empty;

        private void OnEnable()
        {
            // Without a game state the title keeps its previous text.
            if (InterLevelData.UnityGameState != null)
            {
                _title.text = _scenarioName + "  " + InterLevelData.UnityGameState.Scenario.ReadableName;
            }

            MenuNavigator.SetCustomNextAction(StartGame);
        }

        private void StartGame()
        {

            CoroutineStarter.StartCoroutine(KarmaUtils.StartScenario(InterLevelData.UnityGameState, false));

        }

    }
}
