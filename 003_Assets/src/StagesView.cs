/*
 * Builds the stage selection screen. Init, run from Awake, makes sure non-tutorial play uses a
 * non-tutorial classroom and wires the quit confirmation and empty-flow warning buttons.
 * CreateLevelButtons adds one button per scenario; a click starts SetGameState on CoroutineStarter
 * and loads the details scene. SetGameState takes the scenario from the cache or loads it from
 * streaming assets, makes it the editor game state, and derives the timeline, the Unity game state
 * and its resources from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class StagesView : MonoBehaviour
{
    public event GameStateChangedEventHandler OnGameStateChangedEvent;
    public Action StartingAction;
    public Button QuitButton;
    public GameObject ButtonPrefab;
    public GameObject QuitConfirmationPanel;
    public FlowEmptyWarningView FlowEmptyWarningView;

    private List<Button> _levelButtons;
    private Button _stageButton;

    public StagesView()
    {
        _levelButtons = new List<Button>(8);
    }

    private void Awake()
    {
        Init();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }


    public void Init()
    {
        // Outside the Tutorial tier, a Tutorial classroom is swapped for the first cached
        // environment whose school is not Tutorial; Find returns null when there is none, and that
        // case is only logged.
        if (InterLevelData.GameTier != "Tutorial" &&
            InterLevelData.ScenarioEnvironment.School.Name == "Tutorial")
        {
            InterLevelData.ScenarioEnvironment =
                KarmaUtils.CachedEnvironments.Find(env => env.School.Name != "Tutorial");
            if (InterLevelData.ScenarioEnvironment == null)
            {
                Debug.LogError("No environment (classroom) is found!");
            }
        }


        // Each Init call adds these listeners again, so it is meant to run once per instance.
        QuitButton.onClick.AddListener(delegate
        {
            QuitConfirmationPanel.SetActive(true);
            QuitConfirmationPanel.transform.Find("Wrapper/Text_QuitConfirmation_Label").GetComponent<Text>().text =
                Localizer.Instance.GetString(StringId.LevelQuitingConfirmation);
        });
        QuitConfirmationPanel.transform.Find("Wrapper/Button_No").GetComponent<Button>().onClick
            .AddListener(delegate { QuitConfirmationPanel.SetActive(false); });
        QuitConfirmationPanel.transform.Find("Close_QuitConfirmation").GetComponent<Button>().onClick
            .AddListener(delegate { QuitConfirmationPanel.SetActive(false); });
        QuitConfirmationPanel.transform.Find("Wrapper/Button_Yes").GetComponent<Button>().onClick.AddListener(delegate
        {
            KarmaUtils.StopLoadingScenarios();
            // The Photon room is left only while connected, before the return to the main menu.
            if (KarmaNetwork.IsConnected) PhotonNetwork.LeaveRoom();
            InterLevelData.ActiveTutorial = null;
            KarmaNetwork.LoadLevel("MainMenuScene");
        });
        // StartingAction must be assigned before Yes is clicked; scenario loading is stopped
        // first.
        FlowEmptyWarningView.OnYesClick += delegate
        {
            KarmaUtils.StopLoadingScenarios();
            StartingAction();
        };
        FlowEmptyWarningView.Hide();

        // A prefab set in the Inspector takes priority; otherwise it is loaded from Resources.
        if (!ButtonPrefab)
            ButtonPrefab = Resources.Load("Textures/UI_Design_Elemnts_22.01.2018/StagesScreen/Stage") as GameObject;
    }

    public void CreateLevelButtons(ScenarioInfos scenarioInfos, GameObject gridLayout)
    {
        foreach (var Scenario in scenarioInfos.ScenarioInfoList)
        {
            var levelLabel = Scenario.Name;
            var levelButton = Instantiate(ButtonPrefab, gridLayout.transform);
            var stageButton = levelButton.GetComponentInChildren<Button>();
            // The scene load is requested in the same click without waiting for SetGameState to
            // finish; each handler captures its own Scenario.
            stageButton.onClick.AddListener(
                () =>
                {
                    Debug.Log("Scenario Loaded" + Scenario.Name);
                    CoroutineStarter.StartCoroutine(SetGameState(Scenario));
                    KarmaNetwork.LoadLevel("ScenarioDetailsScene");
                });

            var UI_texts = levelButton.GetComponentsInChildren<Text>();
            foreach (var ui_text in UI_texts)
            {
                //add scenario title if this is the title text element
                if (ui_text.gameObject.name.Equals("LevelDescription"))
                {
                    ui_text.text = levelLabel;
                }
            }

            levelButton.transform.SetParent(gridLayout.transform);
        }
    }


    public IEnumerator SetGameState(ScenarioInfo scenarioInfo)
    {
        // A cached scenario is used as it is: its Type and lecture actions are left untouched.
        var cachedGs = KarmaUtils.GetScenario(scenarioInfo.ScenarioId.ToString());
        var shouldChangeGameState = true;

        if (cachedGs == null)
        {
            var gamestatePath = GetScenarioDir(scenarioInfo);

            yield return KarmaUtils.LoadScenarioAsync(gamestatePath, (gameState, isCancelled) =>
            {
                cachedGs = gameState;
                // A cancelled load still stores the result and sets the environment, but keeps the
                // current editor game state.
                shouldChangeGameState = !isCancelled;

                // Set Environment
                KarmaUtils.SetEnvironment(gameState);
            });

            if (cachedGs == null)
            {
                Debug.LogError("GameState couldn't be parsed : " + scenarioInfo.ScenarioId);
                // A failed parse leaves the earlier state untouched and sets nothing up.
                yield break;
            }
            else
            {
                if (scenarioInfo != null)
                    cachedGs.Type = scenarioInfo.Type;

                // A freshly loaded scenario starts with an empty lecture flow.
                cachedGs.Scenario.Flow.LectureActions.Clear();
            }
        }

        if (shouldChangeGameState)
        {
            InterLevelData.EditorGameState = cachedGs;
        }

        // The timeline and Unity state come from InterLevelData.EditorGameState, so after a
        // cancelled load they reflect the previous state.
        var currentGameState = InterLevelData.EditorGameState;
        Logger.SetTimeline(currentGameState.Scenario.Flow.LectureActions,
            currentGameState.Scenario.RewardingSettings, false);

        InterLevelData.UnityGameState =
            KarmaUtils.GetUnityGameState(currentGameState, InterLevelData.GameId, false);


        CoroutineStarter.StartCoroutine(KarmaUtils.InitializeResources(InterLevelData.UnityGameState));
    }

    public string GetScenarioDir(ScenarioInfo scnInfo)
    {
        var gamestatePath = string.Empty;
        // For example, a ScenarioId of 12 gives StreamingAssetsPath +
        // "/Scenarios/12/gameState.xml".
        gamestatePath = InterLevelData.StreamingAssetsPath
                        + "/Scenarios/" + scnInfo.ScenarioId
                        + "/gameState.xml";
        return gamestatePath;
    }
}
