/*
 * Loads a scenario's game state asynchronously from a path built from the streaming assets folder,
 * the current language and the serialized scenario name, then fills the holder's title and
 * description from it. StartTutorial picks the cached environment whose school is named
 * "Tutorial", resets its classroom state, starts the scenario and shows any loading bars. The menu
 * loader is shown while loading and hidden on both outcomes.
 */
using Assets.Scripts;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHolderScenario : TutorialHolder
{
    [SerializeField]
    private string scenario;

    [SerializeField]
    private GameObject _mobileLoadingBar;
    
    [SerializeField]
    private TutorialSelectionView tutorialView;

    private GameState gameState;

    protected override void Awake()
    {
        TutorialHolderScenario reference = this;

        MenuNavigator.SetLoaderState(true);
        StartCoroutine(
            KarmaUtils.LoadScenarioAsync(
                InterLevelData.StreamingAssetsPath+"/Scenarios/"+Localizer.Instance.CurrentLanguage+"/" + scenario + "/gameState.xml",
                delegate (GameState gameState, bool isCancelled)
            {
                if (gameState == null)
                {
                    // The loader is switched off here as well, so the menu is not left blocked.
                    Debug.LogError("Tutorial scenario could not be found: " + scenario);
                    MenuNavigator.SetLoaderState(false);
                    return;
                }

                
                // The callback may run after this component is destroyed; Equals(null) catches a
                // destroyed Unity object that is not a true null.
                if (reference != null && !reference.Equals(null))
                {
                    reference.gameState = gameState;
                    reference.Initialize(gameState.Scenario.ReadableName, gameState.Scenario.Description);
                }
                MenuNavigator.SetLoaderState(false);
                
            })
        );
    }

    private void OnDestroy()
    {
        KarmaUtils.StopLoadingScenarios();
    }

    public override void StartTutorial()
    {
        // Nothing happens until loading has succeeded and stored the game state.
        if (gameState==null)
        {
            return;
        }
        //Find environment used for tutorial
        ScenarioEnvironment env =
            KarmaUtils.CachedEnvironments.Find(e => e.School.Name == "Tutorial");
        // When no tutorial environment is found, the scenario still starts with whatever
        // environment was set before.
        if (env!=null)
        {
            InterLevelData.ScenarioEnvironment = env;
            InterLevelData.ScenarioEnvironment.Classroom.InitialState = 0;
        }
        else
        {
            Debug.LogError("Tutorial environment (classroom) could not be found!");
        }

        CoroutineStarter.StartCoroutine(KarmaUtils.StartScenario(gameState, false));
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventTutorialBegin);
        if (tutorialView!=null)
            tutorialView.ShowLoadingBar(0.75f);
        if (_mobileLoadingBar != null)
        {
            _mobileLoadingBar.SetActive(true);
        }
    }
}
