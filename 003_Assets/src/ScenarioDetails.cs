using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using LitJson;
using ScenarioManagerLibrary.LectureFlowNamespace;

using UnityEngine;
using UnityEngine.UI;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using Localizer = ScenarioManagerLibrary.LocalizationNamespace.Localizer;

/// <summary>
/// Scenario start screen: wires the start, quit and details buttons and clears stored preferences
/// when a different user logs in.
/// </summary>
public class ScenarioDetails : MonoBehaviour {

    public event GameStateChangedEventHandler OnGameStateChangedEvent;

    public Action StartingAction;
    /// <summary>
    /// Button to start the scenario after a description and preoptions are set
    /// </summary>
    public Button StartButton;
    public Button QuitButton;
    public Button CourseDetailsButton;
    public Button StudentDetailsButton;
    

    /// <summary>
    /// Panel for the 'are you really sure that you want to quit'-message
    /// </summary>
    public GameObject QuitConfirmationPanel;
    /// <summary>
    /// The Screen that shows sdome details about scenario
    /// </summary>
    public GameObject StudentDetailsPanel;
    public GameObject CourseDetailsPanel;
    public GameObject CourseDetailsCanvas;
    public GameObject World;
    
    /// <summary>
    /// Panel that shows a warning if you want to start a scenario without an flow
    /// </summary>
    public FlowEmptyWarningView FlowEmptyWarningView;
    /// <summary>
    /// View for the pre-loading-loadingbar
    /// </summary>
    [SerializeField]
    private LoadingBarView loadingBarView;

    private void Awake()
    {
        // Load tpack-files
        TpackManager.Init();

        // Save last played scenario name
        var lastPlayedScenarioName = InterLevelData.FinishedScenarioName;

        // Clear Data if User changed
        var _lastStoredUsrId = PlayerPrefs.GetString("LastUserId", "-1");
        // "-1" is the default when no user id has been stored yet, so the first run also clears
        // and reseeds the preferences.
        if (_lastStoredUsrId != InterLevelData.AppConfig.UserInfo.Id)
        {
            var curUsername = PlayerPrefs.GetString("username", string.Empty);
            var curPHash = PlayerPrefs.GetString("password", string.Empty);

            // DeleteAll wipes every preference, so the login values are read first and written
            // back after, together with the new user id.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("LastUserId", InterLevelData.AppConfig.UserInfo.Id);
            PlayerPrefs.SetString("username", curUsername);
            PlayerPrefs.SetString("password", curPHash);
            PlayerPrefs.Save();
        }

      
        // Showing Course Details
        CourseDetailsButton.onClick.AddListener(() =>
        {
            CourseDetailsCanvas.gameObject.SetActive(true);
            World.gameObject.SetActive(true);
        });
        
        // Showing Student's Details 
        StudentDetailsButton.onClick.AddListener(() =>
        {
            StudentDetailsPanel.gameObject.SetActive(true);
        });



        // Start the actual game
        StartButton.onClick.AddListener(() => { OnStartButton(); });

        QuitButton.onClick.AddListener(() =>
        {
            KarmaNetwork.LoadLevel("SelectStages");
        });

        QuitConfirmationPanel.transform.Find("Wrapper/Button_No").GetComponent<Button>().onClick.AddListener(() => {
            QuitConfirmationPanel.SetActive(false);
        });

        QuitConfirmationPanel.transform.Find("Close_QuitConfirmation").GetComponent<Button>().onClick.AddListener(() => {
            QuitConfirmationPanel.SetActive(false);
        });

        // Scenario loading is stopped before the room is left and the scene changes.
        QuitConfirmationPanel.transform.Find("Wrapper/Button_Yes").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Stop fetching scenarios from backoffice
            KarmaUtils.StopLoadingScenarios();

            // The room is left only when connected, and the scene is loaded in both cases.
            if (KarmaNetwork.IsConnected)
            {
                PhotonNetwork.LeaveRoom();
            }

            InterLevelData.ActiveTutorial = null;

            KarmaNetwork.LoadLevel("MainMenuScene");
        });


        // Scenario start is only proceeded after the user confirmed this panel
        FlowEmptyWarningView.OnYesClick += () =>
        {
            // Stop fetching scenarios from backoffice
            KarmaUtils.StopLoadingScenarios();

            StartingAction();
        };

        // The warning starts hidden and shows only when needed.
        FlowEmptyWarningView.Hide();


        InterLevelData.KinectMode = InterLevelData.AppConfig.KinectMode;
    }

    public void OnStartButton()
    {
        //Make sure lecture always starts at 0.
        if (!InterLevelData.EditorGameState.Scenario.TimelineDisabled && InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Any())
        {
            var currentTime = InterLevelData.EditorGameState.Scenario.Flow.LectureActions[0].Triggers[0].Time;
            
            foreach (var trigger in InterLevelData.EditorGameState.Scenario.Flow.LectureActions)
            {
                trigger.Triggers[0].Time = currentTime;
                currentTime = currentTime + trigger.Actions[0].Duration;
            }
        }

        currentGameState = InterLevelData.UnityGameState;

        if (currentGameState == null)
        {
            Debug.LogError("No scenario selected.");
            return;
        }

        Debug.Log("Scenario started: " + currentGameState.Scenario.Name);

        InterLevelData.ActiveTutorial = null;
        
        // The start runs as a coroutine, so the scene change happens after this method returns.
        CoroutineStarter.StartCoroutine(KarmaUtils.StartScenario(currentGameState, _isCustomScenario));
    }


    /// <summary>
    /// Information about which scenario was chosen
    /// </summary>
    [SerializeField] private GameState currentGameState;
    private ScenarioInfos _scenarioInfos;
    private bool _isCustomScenario;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
