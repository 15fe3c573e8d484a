/*
 * Prepares the scenario selection scene. Awake initializes the package manager, resets stored
 * preferences when a different user logs in, and wires the setup view. Picking a scenario stores
 * the editor game state, sets the Logger timeline, and converts the state to a Unity game state
 * whose resources load in a coroutine. OnStartButton depends on that callback having run first.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine;

/// <summary>
/// Represent behaviour of ScenarioEdit Scene.
/// Load scenario, change scenario, ...
/// </summary>
public class ScenarioEdit : Photon.PunBehaviour
{
    [SerializeField] private ScenarioSetupView setupView;
    [SerializeField] private LoadingBarView loadingBarView;

    protected virtual void Awake()
    {
        TpackManager.Init();
        string finishedScenarioName = InterLevelData.FinishedScenarioName;

        // When the stored id differs from the current user, all preferences are wiped except the
        // saved username and password. Those are copied out first and written back along with the
        // new id. With no stored id, the default "-1" is compared instead.
        string lastUserName = PlayerPrefs.GetString("LastUserId", "-1");

        if (lastUserName != InterLevelData.AppConfig.UserInfo.Id)
        {
            var username = PlayerPrefs.GetString("username", string.Empty);
            var password = PlayerPrefs.GetString("password", string.Empty);

            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("LastUserId", InterLevelData.AppConfig.UserInfo.Id);
            PlayerPrefs.SetString("username", username);
            PlayerPrefs.SetString("password", password);
            PlayerPrefs.Save();
        }

        // Without a setup view the scene skips all wiring and never copies KinectMode from the
        // config.
        if (setupView == null)
            return;

        setupView.StartingAction = OnStartButton;
        // The flag says whether the picked scenario is custom. It is kept for the Unity game state
        // conversion and for the later start.
        setupView.OnGameStateChangedEvent += isCustomScenario =>
        {
            currentGameState = InterLevelData.EditorGameState;
            _isCustomScenario = isCustomScenario;
            
            Logger.SetTimeline(
                currentGameState.Scenario.Flow.LectureActions,
                currentGameState.Scenario.RewardingSettings,
                false);
            
            InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(currentGameState, InterLevelData.GameId, _isCustomScenario);
            
            StartCoroutine(KarmaUtils.InitializeResources(InterLevelData.UnityGameState));
        };
        setupView.Init(finishedScenarioName, InterLevelData.GameTier);

        InterLevelData.KinectMode = InterLevelData.AppConfig.KinectMode;
    }

    /// <summary>
    /// Start/Restart Scenario.
    /// </summary>
    public void OnStartButton()
    {
        // Guards against a click before any scenario has been picked.
        if (currentGameState == null)
        {
            Debug.LogError("No scenario selected.");
            return;
        }

        Debug.Log("Scenario started: " + currentGameState.Scenario.Name);
        loadingBarView.StartLoadingBar(.75f);
        // Hides the setup view and clears any active tutorial before the start coroutine runs.
        setupView.gameObject.SetActive(false);
        InterLevelData.ActiveTutorial = null;
        StartCoroutine(KarmaUtils.StartScenario(currentGameState, _isCustomScenario));
    }

    #region Multiplayer Methods
    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }
    #endregion

    private ScenarioManagerLibrary.GameState currentGameState;
    private bool _isCustomScenario;

    public override void OnConnectionFail(DisconnectCause cause)
    {
        DisconnectHandlerView.Show(cause.ToString());
    }
}
