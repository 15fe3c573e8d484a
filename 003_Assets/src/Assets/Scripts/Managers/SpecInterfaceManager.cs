/*
 * Manages the panels of the SpecUi prefab. Each panel is found by the name "Panel_" plus a
 * PanelTypes value and kept in a dictionary, either at construction or on first use by searching
 * under the UI root. ShowWindow and CloseWindow toggle panels and keep IsEnabled in step.
 * IsEnabled frees or locks the cursor and disables or re-enables the player avatar, so opening a
 * window hands input to the UI and closing the last one hands it back. Evaluation and chat panel
 * events are re-raised through this class's own events, and subtext state passes through the
 * Photon stream.
 */
using Assets.Scripts.Actions;
using Assets.Scripts.UI;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using System.Linq;
using Object = UnityEngine.Object;
using Assets.Scripts.Managers.TabletApps;
using Tablet = Assets.Scripts.Managers.TabletApps.Tablet;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Assets.Scripts.Managers
{
    public class SpecInterfaceManager : IInterfaceManager
    {
        public event OnChatSend OnChatSend;
        public event OnPanelClosed PanelClosed;
        public event OnGameTimeFaster GameTimeFaster;
        public event OnGameTimeSlower GameTimeSlower;
        public bool TimelineCompleted { get; set; }
        public int CompletedTutorialPartCount { get; set; }
        public event OnScenarioStartClicked ScenarioStartClicked;
        public event OnSendEvalClicked SendEvalClicked;
        public event OnSoundSettingChanged SoundSettingChanged;
        public event OnGamePaused GamePaused;
        public event OnGameResumed GameResumed;
        public event OnPanelOpened PanelOpened;

        /// <summary>
        /// Panels keyed by type. An entry is added once, in the constructor or by ReexploreWindow,
        /// and is never removed.
        /// </summary>
        private Dictionary<PanelTypes, UIElement> Windows { get; set; }
        private readonly PlayerAvatar _playerAvatar;

        private readonly PanelBotSubtextController _subtextController;
        private readonly NewPanelTopController _topController;
        private readonly TopLeftController _topLeftView;
        private readonly bool _isTutorial;
        private readonly Transform _uiRoot;

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            // Setting true shows and frees the cursor, and setting false hides and locks it.
            set
            {
                _isEnabled = value;
                Cursor.visible = value;
                Cursor.lockState = value ? CursorLockMode.None : CursorLockMode.Locked;
                _playerAvatar.IsEnabled = !value; //Cursor opened so disable avatar
            }
        }
        public bool MoveCompleted { get; set; }
        public bool InterfaceCompleted { get; set; }
        public bool MisbehaviourCompleted { get; set; }

        /// <summary>
        /// Order matters here. The prefab must be instantiated before GameObject.Find can locate
        /// its panels, and the panels must be registered before the GetWindow calls below, which
        /// throw on a missing key.
        /// </summary>
        public SpecInterfaceManager(Dictionary<int, NpcAvatar> npcAvatars, PlayerAvatar tAvatar)
        {
            GameObject uiGO = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.SpecUi));
            _uiRoot = uiGO.transform;
            _playerAvatar = tAvatar;

            Windows = new Dictionary<PanelTypes, UIElement>();

            foreach (PanelTypes panelType in Enum.GetValues(typeof(PanelTypes)))
            {
                // GameObject.Find only returns active objects, so panels that are inactive in the
                // prefab are skipped here and picked up later by ReexploreWindow.
                GameObject go = GameObject.Find("Panel_" + panelType);
                if (go != null)
                {
                    Windows.Add(panelType, go.GetComponent<UIElement>());
                }
            }

            foreach (UIElement element in Windows.Values)
            {
                // Panels found here are initialised with a null canvas, whereas ReexploreWindow
                // passes the root Canvas.
                element.Init(null);
            }

            // CloseAllWindows hides only elements flagged IsWindow. The calls below hide the named
            // panels directly whatever their flag, and each goes through ReexploreWindow if the
            // panel was not found above.
            CloseAllWindows(true);
            CloseWindow(PanelTypes.Chat, null);

            CloseWindow(PanelTypes.ConnLost, null);
            CloseWindow(PanelTypes.StudentTooltip, null);
            CloseWindow(PanelTypes.Black, null);
            // In Kinect mode the timeline and subtext are hidden and the video stream panel is
            // started with the configured address; otherwise the video panel is hidden.
            if (InterLevelData.KinectMode)
            {
                CloseWindow(PanelTypes.Timeline, null);
                CloseWindow(PanelTypes.Subtext, null);
                GetWindow<TeacherVideoStream>(PanelTypes.VideoStream).Init(InterLevelData.AppConfig.VideoStreamAddress);
            }
            else
            {
                CloseWindow(PanelTypes.VideoStream, null);
            }

            // The connection-lost panel gets localised text and a quit button that loads
            // MainMenuScene. The button label is upper-cased.
            Transform quitScreenTransform = GetWindow<UIElement>(PanelTypes.ConnLost).transform;

            quitScreenTransform.Find("Text").GetComponent<Text>().text = Localizer.Instance.GetString(StringId.ConnLostMain);
            quitScreenTransform.Find("Button_Quit").GetComponent<Button>().onClick.AddListener(() => KarmaNetwork.LoadLevel("MainMenuScene"));
            quitScreenTransform.Find("Button_Quit").Find("Text").GetComponent<Text>().text = Localizer.Instance.GetString(StringId.Back).ToUpper();

            // Panel events are routed through callbacks here, so listeners subscribe to this
            // class's events rather than to the panels.
            GetWindow<EvaluationView>(PanelTypes.Evaluation).SendEvalClicked += OnSendEvalClickedCallback;
            GetWindow<ChatView>(PanelTypes.Chat).OnChatSend += OnChatSendCallback;

            // The mobile subtext panel also carries the state handled by Serialize and
            // Deserialize. The timeline view is published through the static
            // KarmaManagers.TimelineView.
            _subtextController = GetWindow<PanelMobileBotSubTextController>(PanelTypes.MobileSubtext);
            KarmaManagers.TimelineView = GetWindow<MobileTimelineView>(PanelTypes.MobileTimeline);

            _topController = Object.FindObjectOfType<NewPanelTopController>();
            _topLeftView = Object.FindObjectOfType<TopLeftController>();

            GetWindow<UIElement>(PanelTypes.WaitTeacherStart).GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.WaitTeacherStart);
            _topController.ResumeGame();

            // Scenarios with scoring disabled count as tutorials, and Update then skips the slider
            // refresh.
            _isTutorial = InterLevelData.UnityGameState.Scenario.ScoreDisabled;

            Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.SpecCrosshair));
        }

        public void OnSoundSettingChanged(float val)
        {
            if (SoundSettingChanged != null)
            {
                SoundSettingChanged(val);
            }
        }
        public void OnActionStarted(ActionStartedArgs ev)
        {
        }
        public void OnActionCompleted(ActionCompletedArgs ev)
        {
        }

        /// <summary>
        /// The time bar is updated on every call, even in tutorials.
        /// </summary>
        public void Update(float gameTime, TeacherAvatar teacherAvatar)
        {
            GetWindow<PanelTopTimeController>(PanelTypes.TimeBar).SetTime(gameTime);
            if (_isTutorial) return;
            _topLeftView.UpdateSliders(teacherAvatar);
        }
        public void FillSliders()
        {
            _topLeftView.FillSliders();
        }

        /// <summary>
        /// Only one IsWindow panel is open at a time. Everything is closed first, which also sets
        /// IsEnabled false, and the requested panel is then activated and moved to last sibling so
        /// uGUI draws it above the others. Black is the one type that does not turn IsEnabled back
        /// on, so a screen flash keeps the cursor locked and the avatar active.
        /// </summary>
        public void ShowWindow(PanelTypes panelType, UIElement element)
        {
            if (!Windows.ContainsKey(panelType))
            {
                ReexploreWindow(panelType);
            }
            CloseAllWindows(true);
            if (!Windows.ContainsKey(panelType))
            {
                Debug.LogError("window not found : " + panelType);
            }

            if (panelType == PanelTypes.StudentManager)
                CloseWindow(PanelTypes.StudentTooltip, null);

            Windows[panelType].gameObject.SetActive(true);
            Windows[panelType].transform.SetAsLastSibling();
            if (panelType != PanelTypes.Black) IsEnabled = true;

        }

        /// <summary>
        /// IsEnabled only goes false when no IsWindow panel is still active. If no element is
        /// flagged, All on the empty sequence is true, so every close resets it. Each call also
        /// clears the player avatar's zoom focus.
        /// </summary>
        public void CloseWindow(PanelTypes panelType, UIElement element)
        {
            if (!Windows.ContainsKey(panelType))
            {
                ReexploreWindow(panelType);

            }
            if (!Windows.ContainsKey(panelType))
            {
                Debug.LogError("window not found : " + panelType);
                return;
            }

            Windows[panelType].gameObject.SetActive(false);
            if (Windows.Values.Where(x => x.IsWindow).All(x => !x.gameObject.activeSelf))
                IsEnabled = false;

            _playerAvatar.FocusZoomAt(null);
        }

        /// <summary>
        /// Searches the whole UI hierarchy, including inactive children, and registers the panel
        /// with the root Canvas. If nothing matches, the dictionary is left unchanged.
        /// </summary>
        private void ReexploreWindow(PanelTypes panelType)
        {
            Transform tr = FindTransform(_uiRoot, "Panel_" + panelType);
            if (tr)
            {
                Windows.Add(panelType, tr.GetComponent<UIElement>());
                tr.GetComponent<UIElement>().Init(_uiRoot.GetComponent<Canvas>());
            }
        }

        public void CloseAllWindows(bool resume = true)
        {
            foreach (UIElement element in Windows.Values.Where(x => x.IsWindow))
            {
                element.gameObject.SetActive(false);
            }

            IsEnabled = false;

            _playerAvatar.FocusZoomAt(null);
        }

        public void CloseAllWindows(RuleSet rule, bool resume = true)
        {
           
        }

        /// <summary>
        /// The panel must already be registered, because unlike ShowWindow this method makes no
        /// hierarchy search.
        /// </summary>
        public bool IsWindowOpen(PanelTypes panelType, UIElement element)
        {
            return Windows[panelType].gameObject.activeSelf;
        }

        public void SetQuitGameAction(Action action)
        {
            GetWindow<QuitConfirmationView>(PanelTypes.QuitConfirmation).SetYesButtonAction(action);
        }

        public void ShowStudent(StudentAvatar student, List<ActionButton> actions, PanelTypes panelType)
        {
            // Each button's callback is wrapped so that the panel closes after the original action
            // runs. tempAction is declared inside the loop, so each lambda keeps its own button's
            // action.
            foreach (ActionButton actionButton in actions)
            {
                Action tempAction = actionButton.OnSelected;
                actionButton.OnSelected = () =>
                    {
                        tempAction();
                        CloseWindow(panelType, null);
                    };
            }

            ShowWindow(panelType, null);
            // The view is filled after ShowWindow, which may first have registered the panel.
            Windows[panelType].GetComponent<UIElement>().SetViewElement(student, actions);
        }
     

        public void ShowStudentLog(StudentAvatar student)
        {
            ShowWindow(PanelTypes.StudentLog, null);
            GetWindow<StudentLogView>(PanelTypes.StudentLog).ShowStudent(student);
        }

        public void SetStudentBar(StudentAvatar student)
        {
            // The bar is activated directly rather than through ShowWindow, so other windows stay
            // open and IsEnabled is untouched. CloseStudentBar goes through CloseWindow instead
            // and can reset IsEnabled.
            Windows[PanelTypes.StudentBar].gameObject.SetActive(true);
            GetWindow<StudentBarView>(PanelTypes.StudentBar).SetStudentName(student);
        }

        public void CloseStudentBar()
        {
            CloseWindow(PanelTypes.StudentBar, null);
        }

        public void BlackScreenFlash(float duration)
        {
            ShowWindow(PanelTypes.Black, null);
            GetWindow<BlackScreenView>(PanelTypes.Black).Flash(duration);
        }

        public void SetGameInfo(ApplicationConfig appConfig, UnityGameState unityGameState, int scenarioId)
        {
            _topController.SetInfo(unityGameState);
        }

        public void ShowLecture(ExecutableAction teacherLectureExec)
        {
            _subtextController.ShowSubtext(teacherLectureExec);
        }

        public void ShowTeacherLog(Func<LectureRecord> lectureRecord)
        {
            // The record is fetched at call time. This only fills the panel and does not open it.
            GetWindow<TeacherLogView>(PanelTypes.TeacherLog).SetLectureRecord(lectureRecord());
        }

        public void CompleteLecture(EndGameReport report)
        {
            // Hides the in-game HUD panels. ShowWindow then closes all IsWindow panels before
            // opening the evaluation.
            CloseWindow(PanelTypes.StudentTooltip, null);
            CloseWindow(PanelTypes.Timeline, null);
            CloseWindow(PanelTypes.Subtext, null);
            CloseWindow(PanelTypes.TimeBar, null);
            ShowWindow(PanelTypes.Evaluation, null);
        }

        public void ToggleTopRightPanel(bool enable)
        {
            _topController.gameObject.SetActive(enable);
        }

        public void SetSpecStarCount(string specName, int starCount)
        {
        }

        public void OnSendEvalClickedCallback(Dictionary<string, string> results, int starCount)
        {
            // Closing Evaluation may set IsEnabled false if nothing else is open. ShowWindow for
            // Score then sets it true again before the event is raised.
            CloseWindow(PanelTypes.Evaluation, null);
            ShowWindow(PanelTypes.Score, null);

            if (SendEvalClicked != null)
            {
                SendEvalClicked(results, starCount);
            }
        }

        public void SetClassParameters(TeacherParams tParams)
        {
        }
        /// <summary>
        /// Returns null when the registered panel is not a T, and throws KeyNotFoundException when
        /// the type was never registered.
        /// </summary>
        private T GetWindow<T>(PanelTypes panelType) where T : UIElement
        {
            return Windows[panelType] as T;
        }

        /// <summary>
        /// Depth-first pre-order search that checks the node itself before its children. It returns
        /// the first match, or null if there is none.
        /// </summary>
        private Transform FindTransform(Transform parent, string name)
        {
            if (parent.name.Equals(name))
            {
                return parent;
            }
            foreach (Transform child in parent)
            {
                Transform result = FindTransform(child, name);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Toggles the tooltip directly without touching IsEnabled, so hovering never changes the
        /// cursor or avatar state. The view is filled before activation and moved to last sibling
        /// so it draws on top.
        /// </summary>
        public void ShowStudentTooltip(bool b, StudentAvatar avatar = null)
        {
            if (b)
            {
                GetWindow<StudentTooltipView>(PanelTypes.StudentTooltip).Show(avatar);
                Windows[PanelTypes.StudentTooltip].gameObject.SetActive(true);
                Windows[PanelTypes.StudentTooltip].transform.SetAsLastSibling();
            }
            else
            {
                Windows[PanelTypes.StudentTooltip].gameObject.SetActive(false);
            }
        }

        public void PauseGame()
        {
            _topController.PauseGame();
        }

        public void ResumeGame()
        {
            _topController.ResumeGame();
       }

        public UnityGameState GetGameState()
        {
            return null;
        }

        public void InitializeDealingFeedback(int dealingStarCount)
        {
        }

        /// <summary>
        /// Returns whatever the chat panel reports for the Enter press.
        /// </summary>
        public bool OnPressedEnter()
        {
            return GetWindow<ChatView>(PanelTypes.Chat).OnPressedEnter();
        }

        public void OnChatSendCallback(string msg, MessageType type)
        {
            OnChatSend(msg, type);
        }

        public void ChatReceived(string msg, Color color, MessageType type)
        {
            GetWindow<ChatView>(PanelTypes.Chat).ReceiveChat(msg, color, type);
        }
        public void ChatNotificationSettingChanged(bool disableNotifications)
        {
        }
        /// <summary>
        /// The panel is shown directly, so this call does not change the cursor or avatar state.
        /// </summary>
        public void ShowConnectionLost()
        {
            Windows[PanelTypes.ConnLost].gameObject.SetActive(true);
        }
        /// <summary>
        /// Both directions delegate to the subtext controller, so that controller sets the read and
        /// write order on the Photon stream.
        /// </summary>
        public void Serialize(PhotonStream stream)
        {
            _subtextController.Serialize(stream);
        }
        public void Deserialize(PhotonStream stream)
        {
            _subtextController.Deserialize(stream);
        }

        public void OnPlayerConnected(string playerName)
        {
        }

        public void OnPlayerDisconnected(string playerName)
        {
        }

        /// <summary>
        /// Goes through CloseWindow, so closing the waiting panel can reset IsEnabled.
        /// </summary>
        public void ClearWaitTeacherPanel()
        {
            CloseWindow(PanelTypes.WaitTeacherStart, null);
        }

        public void DisableWaitSpecsPanel()
        {
        }

        public void OnGameSpeedChanged(float timeScale)
        {
            _topController.OnGameSpeedChanged(timeScale);
        }

        public void ShowTutorialArrow(string highlightedButtonName)
        {
        }

        public void CompleteTutorial()
        {
        }

        public void SetTutorialFreeRoamAction(Action action)
        {
        }
        public void SetTutorialBeginAction(Action action)
        {
        }

        public void ShowTutorialText(TutorialRect rect, string tutText, bool showOk, string title)
        {
        }

        public void OnStartButtonDisabled()
        {
        }

        public void SetButton(PanelTypes buttonType, bool buttonEnable)
        {
            
        }

        public void SetTimeline(IFlowManager flowManager)
        {
        }

        public void TogglePanelButtons(PanelTypes panelType, bool b, List<string> buttonExecs)
        {
        }

        public GameObject GetTabletGo()
        {
            return null;
        }

        public void InitializeTrackball(EventTrigger et)
        {
        }

        public void ActionCompleted(IInterfaceUpdater updater)
        {

        }

        public SpeechView ShowSpeech(string speechText, Func<float> percentage = null)
        {
            return null;
        }

        public void ShowMission(MissionMediator missionMediator, bool showSpeech)
        {

        }
        public void CompleteMission(MissionMediator missionMediator, bool showSpeech)
        {
            
        }

        public void SetMissionsList(Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> getMissionsList)
        {
            
        }

        public void StudentParamsUpdated(MindSnapshot prms, Student student)
        {

        }

        public void SetActivities(List<ActionButton> buttons)
        {

        }

        public void SetActivityButtonActive(string buttonTypeName, bool isActive)
        {
            
        }

        public void SetPlugs(List<ActionButton> buttons)
        {
            
        }

        public void SetBag(List<ActionButton> getBagButtons)
        {
            
        }

        public void ShowTablet(Tablet currentTablet)
        {
            
        }


        public void ShowSmartBoard(SmartBoard board)
        {
            
        }

        public void ShowBlackBoard(BlackBoard board)
        {
            
        }

        public void CloseSmartBoard(SmartBoard board)
        {
            
        }

        public void CloseBlackBoard(BlackBoard board)
        {
            
        }

        public void SetPlayPauseButton(Action action)
        {
            
        }

        public void LockBottomTrackball()
        {

        }

        public void UnlockBottomTrackball()
        {
            
        }
        public void Animate(PanelTypes panelType, UIElement element, bool kill)
        {
            
        }

        public void ShowAllWindows(RuleSet rule, bool resume = true)
        {
        }
    }
}
