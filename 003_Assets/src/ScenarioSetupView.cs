/*
 * Drives the scenario setup screen as a row of tab buttons matched one-to-one with the Panels
 * list. Init reuses or creates one button per panel, hides every button after the first,
 * subscribes to the scenario selection tab and opens tab 0. When that tab reports a change,
 * OnGameStateChanged takes InterLevelData.EditorGameState, shows the other tabs only for an
 * unlocked scenario, notifies every panel and opens tab 1. Starting goes through IsFlowFull, which
 * shows a warning for a short lecture flow; both paths end in StartingAction, which must be
 * assigned before Start is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.LocalizationNamespace;


public class ScenarioSetupView : MonoBehaviour
{

    /// <summary>
    /// The order of this list sets the tab indexes: the button for Panels[i] is _buttons[i], and
    /// PopUpPanel expects the ScenarioDetailsTab at index 1.
    /// </summary>
    public List<SetupTab> Panels;
    public event GameStateChangedEventHandler OnGameStateChangedEvent;
    public Action StartingAction;

    public Text SelectedTabDescription;
    public Button StartButton;
    public Button BackButton, QuitButton;
    public GameObject QuitConfirmationPanel;

    public FlowEmptyWarningView FlowEmptyWarningView;

    private List<Button> _buttons = new List<Button>();
    /// <summary>
    /// Stays -1 until the SwitchPanel(0) call at the end of Init.
    /// </summary>
    private int _currentTab = -1;
    private GameState _currentGameState;

    public GameState CurrentGameState { get { return _currentGameState; } }
    public int CurrentTab { get { return _currentTab; } }

    void Awake()
    {
        // A non-tutorial tier must not start in the tutorial classroom, so the first cached
        // environment whose school is not named "Tutorial" is used instead. If there is none, the
        // environment becomes null and only an error is logged.
        if (InterLevelData.GameTier != "Tutorial" && InterLevelData.ScenarioEnvironment.School.Name == "Tutorial")
        {
            InterLevelData.ScenarioEnvironment = KarmaUtils.CachedEnvironments.Find(env => env.School.Name != "Tutorial");
            if (InterLevelData.ScenarioEnvironment == null)
                Debug.LogError("No environment (classroom) is found!");
        }

        // From the first tab this returns to the main menu. From any other tab it clears the
        // chosen game state and goes back to tab 0 without leaving the scene. Both paths first
        // stop scenario loading, leave the network room when connected and clear the active
        // tutorial.
        QuitButton.onClick.AddListener(() =>
        {
            KarmaUtils.StopLoadingScenarios();
            if (KarmaNetwork.IsConnected)
            {
                PhotonNetwork.LeaveRoom();
            }
            InterLevelData.ActiveTutorial = null;
            _currentGameState = null;
            if (CurrentTab == 0)
            {
                KarmaNetwork.LoadLevel("MainMenuScene");
            }
            else
            {
                SwitchPanel(0);
            }
        });

        QuitConfirmationPanel.transform.Find("Wrapper/Button_No").GetComponent<Button>().onClick.AddListener(() =>
        {
            QuitConfirmationPanel.SetActive(false);
        });

        QuitConfirmationPanel.transform.Find("Close_QuitConfirmation").GetComponent<Button>().onClick.AddListener(() =>
        {
            QuitConfirmationPanel.SetActive(false);
        });

        // Confirming always loads the main menu, whatever the current tab, and unlike QuitButton
        // it does not clear _currentGameState.
        QuitConfirmationPanel.transform.Find("Wrapper/Button_Yes").GetComponent<Button>().onClick.AddListener(() =>
        {
            KarmaUtils.StopLoadingScenarios();
            if (KarmaNetwork.IsConnected)
            {
                PhotonNetwork.LeaveRoom();
            }
            InterLevelData.ActiveTutorial = null;
            KarmaNetwork.LoadLevel("MainMenuScene");
        });

        // Answering yes to the short-flow warning starts the scenario the same way the Start
        // button does for a full flow, but without the button sound.
        FlowEmptyWarningView.OnYesClick += () =>
        {
            KarmaUtils.StopLoadingScenarios();
            StartingAction();
        };
        FlowEmptyWarningView.Hide();
    }

    T GetSetupTab<T>() where T : SetupTab
    {
        // Returns the first panel that carries a component of type T; if no panel matches, Find
        // returns null and the GetComponent call on it throws.
        return Panels.Find(x => x.GetComponent<T>() != null).GetComponent<T>();
    }

    public Button GetTabButton(int index)
    {
        return _buttons[index];
    }

    public void SwitchPanel(int index)
    {
        // Only visible buttons are reset to state 1; hidden ones keep their animator state. The
        // selected button is then set to state 2.
        foreach (var button in _buttons)
        {
            if (button.gameObject.activeSelf)
                button.GetComponent<Animator>().SetInteger("State", 1);
        }

        _buttons[index].GetComponent<Animator>().SetInteger("State", 2);

        // Only the target panel and panels that are already active are touched, so OnTabClosed
        // runs once for each panel being hidden and inactive panels get no call. The target gets
        // OnTabOpened even if it was already open.
        for (int i = 0; i < Panels.Count; i++)
        {
            if (i == index)
            {
                Panels[i].gameObject.SetActive(true);
                Panels[i].GetComponent<Animator>().SetInteger("State", 1);
                Panels[i].GetComponent<SetupTab>().OnTabOpened();
            }
            else if (Panels[i].gameObject.activeSelf)
            {
                Panels[i].GetComponent<Animator>().SetInteger("State", 0);
                Panels[i].GetComponent<SetupTab>().OnTabClosed();
                Panels[i].gameObject.SetActive(false);
            }
        }
        _currentTab = index;
        StartButton.GetComponentInChildren<Text>().text = _currentGameState != null && _currentGameState.Scenario.Locked || (_currentTab == _buttons.Count - 1) ?
            Localizer.Instance.GetString(StringId.Start) : Localizer.Instance.GetString(StringId.Start);
    }


    /// <summary>
    /// Addition to SwitchPanel to show a panel without affecting tab button selection. 
    /// Used for Backwards Animation on ScenarioOverview scene.
    /// Returns ScenarioDetailTab settings to default according to its behaviour.
    /// </summary>
    /// <param name="index"></param>
    public void PopUpPanel(int index, bool isActive)
    {
        //Check if ScenarioDetailTab is active
        if (Panels[1].gameObject.activeSelf)
        {
            // Adds or removes Panels[index] as an overlay only while the details tab (Panels[1])
            // is visible, leaving _currentTab and the button states unchanged. Closing the overlay
            // also refreshes the details tab so it redraws.
            if (isActive)
            {
                Panels[index].gameObject.SetActive(true);
                Panels[index].GetComponent<Animator>().SetInteger("State", 1);
                Panels[index].GetComponent<SetupTab>().OnTabOpened();
            }
            else
            {
                Panels[index].GetComponent<Animator>().SetInteger("State", 0);
                Panels[index].GetComponent<SetupTab>().OnTabClosed();
                Panels[index].gameObject.SetActive(false);

                Panels[1].GetComponent<ScenarioDetailsTab>().RefreshPanels();
            }
        }
    }

    public void Init(string prevScenarioName, string gameTier)
    {
        // Buttons already placed under Canvas/TabButtons are reused by position, and a TabButton
        // prefab is created only when there are fewer children than panels. For example, with 2
        // children and 4 panels, children 0 and 1 are reused and two new buttons are created.
        Transform buttonContainer = transform.Find("Canvas/TabButtons");

        var buttonIndex = 0;
        foreach (var panel in Panels)
        {
            panel.TabDescriptionText = SelectedTabDescription;

            if (panel.gameObject.activeSelf)
            {
                panel.GetComponent<Animator>().SetInteger("State", 0);
            }

            var button = buttonContainer.childCount > buttonIndex ? buttonContainer.GetChild(buttonIndex).GetComponent<Button>() : (UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.TabButton), buttonContainer, false)).GetComponent<Button>();
            // Copied on each pass so that each click handler switches to its own panel index,
            // which is the number of buttons added before this one.
            var inner = _buttons.Count;
            button.name = panel.StringIdRaw + "Button";
            button.GetComponent<Animator>().SetInteger("State", 0);
            button.onClick.AddListener(() =>
            {
                SwitchPanel(inner);
            });

            // StringIdRaw must match a StringId member name, or Enum.Parse throws.
            button.transform.Find("Text").GetComponent<Text>().text = Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), panel.StringIdRaw));

            if (buttonIndex > 0)
            {
                button.interactable = false;
                button.gameObject.SetActive(false);
            }

            _buttons.Add(button);
            buttonIndex++;
        }

        // The handler is subscribed before scenarioSelectionTab.Init, so a state change raised
        // during Init already reaches OnGameStateChanged.
        var scenarioSelectionTab = GetSetupTab<ScenarioSelectionTab>();
        scenarioSelectionTab.GameStateChanged += OnGameStateChanged;

        scenarioSelectionTab.Init(prevScenarioName, gameTier);

        // With no game state, pressing Start only logs. A full flow starts at once; a short flow
        // plays a different sound and shows the warning, whose yes handler from Awake starts the
        // scenario anyway.
        StartButton.onClick.AddListener(() =>
        {
            if (_currentGameState == null)
            {
                UnityEngine.Debug.Log("Game State is Null");
                return;
            }

            if (IsFlowFull())
            {
                PlayButtonSound.PlaySound2Static();
                KarmaUtils.StopLoadingScenarios();
                StartingAction();
            }
            else
            {
                PlayButtonSound.PlaySound1Static();
                FlowEmptyWarningView.Show();
            }
        });

        // Steps one tab to the left and stops at 0.
        BackButton.onClick.AddListener(() => { SwitchPanel(Math.Max(0, _currentTab - 1)); });
        BackButton.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.Back);
        SwitchPanel(0);
    }

    bool IsFlowFull()
    {
        // When scoring is disabled, any flow counts as full.
        if (_currentGameState.Scenario.ScoreDisabled)
        {
            return true;
        }

        // Adds up the Duration of every action in every lecture action and compares the total with
        // 240. Durations 100 and 150 give 250 and pass; 100 and 130 give 230 and bring up the
        // warning.
        var totalLectureActionTime = _currentGameState.Scenario.Flow.LectureActions
         .Sum(x => x.Actions
                    .Sum(act => act.Duration));

        return totalLectureActionTime >= 240;
    }

    public void OnGameStateChanged(bool isCustomScenario)
    {
        UnityEngine.Debug.Log("I am Called");
        // Returns early when the editor state is the same object that was already adopted, so the
        // same state does not fire the event or reset the tabs again. A null current state always
        // goes on.
        if (_currentGameState != null && _currentGameState == InterLevelData.EditorGameState) return;
        // Outside listeners hear of the change before _currentGameState is updated, so
        // CurrentGameState still gives them the previous value.
        if (OnGameStateChangedEvent != null) OnGameStateChangedEvent(isCustomScenario);
        // Do not use CurrentState == GameState. Because the same name is static property. Keep in mind.
        _currentGameState = InterLevelData.EditorGameState;

        Button settingsButton = _buttons[0];
        Text header = SelectedTabDescription;

        // With no state, the Start button is hidden and the header asks for a license key.
        if (_currentGameState == null)
        {
            StartButton.gameObject.SetActive(false);
            header.text = Localizer.Instance.GetString(StringId.Jailer_EnterLicenseKey);
        }
        else
        {
            StartButton.gameObject.SetActive(true);
            header.text = _currentGameState.Scenario.ReadableName;
        }

        // Tabs after the first are made interactable but are shown only when there is a state and
        // its scenario is not locked.
        for (int i = 1; i < _buttons.Count; i++)
        {
            bool isActive = _currentGameState != null && !_currentGameState.Scenario.Locked;
            _buttons[i].interactable = true;
            _buttons[i].gameObject.SetActive(isActive);
        }

        foreach (var panel in Panels)
        {
            panel.GetComponent<SetupTab>().GameStateChanged();
        }
        // Opens tab 1 in every case, even when its button was just hidden for a null or locked
        // state.
        SwitchPanel(1);
    }
}
