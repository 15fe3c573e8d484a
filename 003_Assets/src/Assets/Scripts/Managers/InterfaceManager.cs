/*
 * Builds and drives the mobile in-game interface for one scenario. The constructor instantiates
 * the UI prefab and its view prefabs under the canvas. It then registers each "Panel_<PanelTypes>"
 * transform it finds in Windows, so the rest of the class can reach panels by enum value.
 * ShowWindow and CloseWindow are the central paths: they switch an element on or off, keep
 * IsEnabled in step, and raise PanelOpened/PanelClosed and the pause/resume events. The _ruleSet
 * table tells CloseAllWindows(RuleSet) and ShowAllWindows which panels to sweep, while speech and
 * mission popups come from pooled views that a timer coroutine closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using Photon;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Implements IInterfaceManager; one instance owns the UI prefab it instantiates and reads the
    /// current game state from InterLevelData while it is constructed.
    /// </summary>
    public class InterfaceManager : IInterfaceManager
    {
        /// <summary>
        /// Name of the canvas object directly under the UI root; used to locate it, to exempt it
        /// from the hide loop, and for the GameObject.Find that fills AllUiTransforms.
        /// </summary>
        private const string CanvasName = "NewCanvas";

        /// <summary>
        /// For each RuleSet, the panel types swept by CloseAllWindows(RuleSet) and ShowAllWindows;
        /// every listed type needs an entry in Windows, otherwise those sweeps throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<RuleSet, List<PanelTypes>> _ruleSet;
        private readonly UnityGameState _state;
        private readonly PlayerAvatar _playerAvatar;
        private readonly List<StudentAvatar> _studentAvatars;
        private readonly TimelineView _timelineView;
        private readonly TopLeftController _topLeftView;
        private readonly StartupScenarioView _startButton;
        private readonly NewPanelTopController _topController;
        private readonly DealingFeedbackView _dealingFeedbackView;
        private readonly TopScenarioPanelController _topScenarioPanel;
        private readonly PanelBotActionsController _actionsController;
        private readonly PanelBotSubtextController _subtextController;
        private readonly Transform _rightStackView;
        private readonly Transform _missionPopupViewsParent;
        private readonly Transform _speechViewsParent;
        private readonly Transform _missionSpawnPoint;
        /// <summary>
        /// Component types that RearrangeWindows classifies as left-side (none) or right-side
        /// (speech and mission popups) when it builds its layout mask.
        /// </summary>
        private readonly List<Type> _leftViewTypes;
        private readonly List<Type> _rightViewTypes;
        private readonly GameObject _uiRoot;
        /// <summary>
        /// True when the scenario disables scoring; Update then skips the slider refresh, and
        /// ResumeGame leaves windows open.
        /// </summary>
        private readonly bool _isTutorial;
        /// <summary>
        /// Latch so the Activity button is disabled only once, on the first Update whose game time
        /// reaches MaxGameTime.
        /// </summary>
        private bool _isGameTimeMax;
        /// <summary>
        /// Popup pools: ShowMissionPopup and ShowSpeech pop a view from here before instantiating a
        /// new one, and each new view receives its stack through SetPool.
        /// </summary>
        private readonly Stack<MissionPopupView> _missionPopupsPool;
        private readonly Stack<SpeechView> _speechesPool;

        public InterfaceManager()
        {
            // Transform.Find with a plain name searches only direct children, so the canvas must
            // sit directly under the instantiated root.
            _uiRoot = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.Ui));
            _uiRoot.name = "UIPrefab";
            var canvasTransform = _uiRoot.transform.Find(CanvasName);

            // Tutorial progress flags start cleared; they are public setters written elsewhere,
            // and CompletedTutorialPartCount is later passed to the score view.
            MoveCompleted = false;
            TimelineCompleted = false;
            InterfaceCompleted = false;
            MisbehaviourCompleted = false;
            CompletedTutorialPartCount = 0;

            // Must run before the name-based lookups below, since "TopView", "MidView" and the
            // "Panel_" names are assigned inside InstantiateViews.
            InstantiateViews(canvasTransform);

            // Deactivates every sibling of the canvas under the UI root, keeping only the
            // EventSystem and the canvas itself active.
            foreach (Transform child in canvasTransform.parent.transform)
            {
                if (child.gameObject.name != "EventSystem" && child.gameObject.name != CanvasName)
                {
                    child.gameObject.SetActive(false);
                }
            }

            _ruleSet = new Dictionary<RuleSet, List<PanelTypes>>();

            _ruleSet.Add(RuleSet.ClickStudent,
                new List<PanelTypes>
                {
                    PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Lecture,
                    PanelTypes.Settings, PanelTypes.QuitConfirmation
                    , PanelTypes.Activity, PanelTypes.Tablet, PanelTypes.SeatPlan,
                    PanelTypes.Parameters, PanelTypes.TeacherLog, PanelTypes.Mission,
                    PanelTypes.SmartBoard, PanelTypes.BlackBoard, PanelTypes.StudentTooltip
                    , PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
                });

            _ruleSet.Add(RuleSet.ClickEmpty,
                new List<PanelTypes>
                {
                    PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Settings,
                    PanelTypes.QuitConfirmation, PanelTypes.Activity,
                    PanelTypes.Lecture, PanelTypes.Tablet, PanelTypes.BlackBoard, PanelTypes.SmartBoard,
                    PanelTypes.SeatPlan,
                    PanelTypes.Parameters, PanelTypes.TeacherLog, PanelTypes.Mission, PanelTypes.StudentTooltip, 
                    PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
                });

            _ruleSet.Add(RuleSet.CameraRotate,
                new List<PanelTypes>
                {
                    PanelTypes.Student, PanelTypes.StudentBar, PanelTypes.Settings,
                    PanelTypes.QuitConfirmation, PanelTypes.Activity, PanelTypes.Tablet,
                    PanelTypes.SeatPlan,
                    PanelTypes.Parameters, PanelTypes.TeacherLog, PanelTypes.Mission,
                    PanelTypes.SmartBoard, PanelTypes.BlackBoard, PanelTypes.StudentTooltip
                    , PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
                });

            _ruleSet.Add(RuleSet.Walk,
                new List<PanelTypes>
                {
                    PanelTypes.Student, PanelTypes.StudentBar, PanelTypes.Settings,
                    PanelTypes.QuitConfirmation,
                    PanelTypes.Activity, PanelTypes.Tablet, PanelTypes.SeatPlan, PanelTypes.Parameters,
                    PanelTypes.TeacherLog, PanelTypes.Mission, PanelTypes.SmartBoard,
                    PanelTypes.BlackBoard, PanelTypes.StudentTooltip
                    , PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
                });
            _ruleSet.Add(RuleSet.SettingsQuit,
                new List<PanelTypes>
                {
                    PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Lecture,
                    PanelTypes.Settings,
                    PanelTypes.QuitConfirmation, PanelTypes.Activity, PanelTypes.Tablet, PanelTypes.SeatPlan,
                    PanelTypes.Parameters, PanelTypes.TeacherLog, PanelTypes.Mission,
                    PanelTypes.SmartBoard, PanelTypes.BlackBoard, PanelTypes.HelpPanel,
                    PanelTypes.ScenarioInfoPanel
                });

            _ruleSet.Add(RuleSet.Activity, new List<PanelTypes>
            {
                PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Lecture,
                PanelTypes.Settings, PanelTypes.QuitConfirmation, PanelTypes.Activity,
                PanelTypes.Tablet, PanelTypes.SeatPlan, PanelTypes.TeacherLog, PanelTypes.Parameters,
                PanelTypes.Mission, PanelTypes.SmartBoard, PanelTypes.BlackBoard,
                PanelTypes.StudentTooltip, PanelTypes.Tutorial, PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
            });

            _ruleSet.Add(RuleSet.LectureStart, new List<PanelTypes>
            {
                PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Lecture,
                PanelTypes.Settings, PanelTypes.QuitConfirmation, PanelTypes.Activity, PanelTypes.Tablet,
                PanelTypes.SeatPlan, PanelTypes.TeacherLog, PanelTypes.Mission,
                PanelTypes.SmartBoard, PanelTypes.BlackBoard, PanelTypes.StudentTooltip
                , PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel
            });

            // Mobile chrome panels (stack view, top bar, mobile timeline, subtext, action bar and
            // so on); CompleteLecture sweeps this set after showing the score.
            _ruleSet.Add(RuleSet.MobileClickStudent, new List<PanelTypes>
            {
                PanelTypes.StackView, PanelTypes.TopBar, PanelTypes.MobileTimeline, PanelTypes.MobileSubtext,
                PanelTypes.MobileActionBar,
                PanelTypes.TopLeftBar, PanelTypes.MissionSpawn, 
                PanelTypes.LectureChangeNotification
            });
            _ruleSet.Add(RuleSet.MobileActivity, new List<PanelTypes>
            {
                PanelTypes.Student, PanelTypes.Activity, PanelTypes.StudentBar, PanelTypes.Lecture,
                PanelTypes.Settings, PanelTypes.QuitConfirmation, PanelTypes.Activity,
                PanelTypes.Tablet, PanelTypes.SeatPlan, PanelTypes.TeacherLog, PanelTypes.Mission,
                PanelTypes.SmartBoard, PanelTypes.BlackBoard, PanelTypes.StudentTooltip,
                PanelTypes.HelpPanel, PanelTypes.ScenarioInfoPanel

            });

            // Students are taken as the NPC avatars that are StudentAvatar instances, in
            // dictionary value order.
            _state = InterLevelData.UnityGameState;
            var npcs = _state.NpcAvatars;
            var playerAvatar = _state.TeacherAvatar;
            _studentAvatars = npcs.Values.OfType<StudentAvatar>().ToList();
            _playerAvatar = playerAvatar;

            // Includes inactive descendants (the true argument); GameObject.Find itself only
            // returns active objects, so the canvas must be active here. SetActivities later
            // appends to this list, and ShowTutorialArrow searches it by name.
            AllUiTransforms = GameObject.Find(CanvasName).GetComponentsInChildren<Transform>(true).ToList();

            Windows = new Dictionary<PanelTypes, List<UIElement>>();

            // Relays the top bar's speed requests to this manager's GameTimeFaster/GameTimeSlower
            // events, so subscribers only need to listen here.
            _topController = UnityEngine.Object.FindObjectOfType<NewPanelTopController>();
            _topController.GameTimeFaster += () =>
            {
                GameTimeFaster();
            };
            _topController.GameTimeSlower += () =>
            {
                GameTimeSlower();
            };
            // Opening the quit panel closes the Activity rule set's panels and raises GameResumed.
            _topController.OnQuitPanelOpened += () => { CloseAllWindows(RuleSet.Activity, resume: true); };

            // These paths depend on the view names and "Panel_" prefixes assigned in
            // InstantiateViews.
            _topLeftView = canvasTransform.Find("TopView/Panel_TopLeftBar").GetComponent<TopLeftController>();
            _topScenarioPanel = canvasTransform.Find("TopView/Panel_TopScenarioInfo").GetComponent<TopScenarioPanelController>();

            _dealingFeedbackView = canvasTransform.Find("MidView/Panel_DealingFeedback").GetComponent<DealingFeedbackView>();

            _rightStackView = canvasTransform.Find("MidView/Panel_StackView");
            _missionPopupViewsParent = _rightStackView.Find("Missions");
            _speechViewsParent = _rightStackView.Find("Speeches");
            _missionSpawnPoint = canvasTransform.Find("MidView/Panel_MissionSpawn");

            _topScenarioPanel.Initialize(_state);
            
            _startButton = canvasTransform.Find("MidView/Panel_Start/StartupButton").GetComponent<StartupScenarioView>();
            // A click on the startup button is relayed as ScenarioStartClicked, but only when a
            // handler is attached.
            _startButton.OnClicked += () =>
            {
                if (ScenarioStartClicked != null)
                    ScenarioStartClicked();
            };


            // For each PanelTypes value, a depth-first search by name finds the panel, e.g.
            // PanelTypes.SeatPlan is looked up as "Panel_SeatPlan". Matches get a one-element list
            // and are initialised against the canvas; values with no matching transform stay
            // unregistered until ReexploreWindow is called for them.
            foreach (PanelTypes v in Enum.GetValues(typeof (PanelTypes)))
            {
                var panel = FindTransform(_uiRoot.transform, $"Panel_{v}");
                if (panel)
                {
                    var window = panel.GetComponent<UIElement>();
                    var list = new List<UIElement> { window };
                    Windows.Add(v, list);
                    window.Init(canvasTransform.GetComponent<Canvas>());
                }
            }

            // The mobile variants take over: mobile subtext and timeline become the active
            // controllers and the desktop ones are hidden. The timeline is also published through
            // KarmaManagers, and the desktop action bar object is destroyed.
            _subtextController = GetWindow<PanelMobileBotSubTextController>(PanelTypes.MobileSubtext);
            GetWindow<PanelBotSubtextController>(PanelTypes.Subtext).gameObject.SetActive(false);

            _timelineView = KarmaManagers.TimelineView = GetWindow<MobileTimelineView>(PanelTypes.MobileTimeline);
            GetWindow<TimelineView>(PanelTypes.Timeline).gameObject.SetActive(false);

            _actionsController = GetWindow<MobilePanelBotActionsController>(PanelTypes.MobileActionBar);
            UnityEngine.Object.Destroy(GetWindow<PanelBotActionsController>(PanelTypes.ActionBar).gameObject);

            // Chat sends are relayed to this class's OnChatSend event; CompleteTutorial and
            // CompleteLecture detach this same handler.
            GetWindow<ChatView>(PanelTypes.Chat).OnChatSend += OnChatSendCallback;

            _leftViewTypes = new List<Type> {};
            _rightViewTypes = new List<Type>
            {
                typeof (SpeechView), typeof (MissionPopupView)
            };

            // First throws InvalidOperationException when no classroom visual has the scenario
            // classroom's VisualName; the state is then picked with the classroom's CurrentState.
            var room = _state.Visuals.ClassroomVisuals.First(x => x.Name == InterLevelData.ScenarioEnvironment.Classroom.VisualName);
            var classRoomState = room.ClassRoomStates[InterLevelData.ScenarioEnvironment.Classroom.CurrentState];

            // Bios and seat plan receive the student list gathered above, so that list must be
            // filled before these calls.
            GetWindow<StudentBiosView>(PanelTypes.StudentBios).SetStudents(_studentAvatars);
            GetWindow<SeatPlanView>(PanelTypes.SeatPlan).SetStudents(room, classRoomState, _studentAvatars);
            GetWindow<UIElement>(PanelTypes.WaitSpecLoad).GetComponentInChildren<Text>().text =
                ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(
                    ScenarioManagerLibrary.LocalizationNamespace.StringId.WaitingPre);
            GetWindow<UIElement>(PanelTypes.ScenarioInfoPanel)
            .GetComponent<ScenarioInfoView>()
            .Initialize(_state);


            // No outside handler can be attached while the constructor runs, so these calls only
            // change view state. The explicit CloseWindow calls run the full close path, which
            // needs _playerAvatar and _leftViewTypes; both are assigned above for that reason.
            CloseAllWindows(resume: true); //close gui
            CloseWindow(PanelTypes.Lecture, null);
            CloseWindow(PanelTypes.Black, null);
            CloseWindow(PanelTypes.Chat, null);
            CloseWindow(PanelTypes.Tutorial, null);
            CloseWindow(PanelTypes.StudentTooltip, null);
            CloseWindow(PanelTypes.TutorialBegin, null);
            CloseWindow(PanelTypes.HelpPanel, null);
            CloseWindow(PanelTypes.VideoStream, null);
            CloseWindow(PanelTypes.ScenarioInfoPanel, null);
            

            // Scenarios without a timeline also close the desktop timeline and subtext panels.
            if (_state.Scenario.TimelineDisabled)
            {
                CloseWindow(PanelTypes.Timeline, null);
                CloseWindow(PanelTypes.Subtext, null);
            }

            _isTutorial = _state.Scenario.ScoreDisabled;
            _missionPopupsPool = new Stack<MissionPopupView>();
            _speechesPool = new Stack<SpeechView>();
        }

        /// <summary>
        /// True while a window-type element is open: ShowWindow sets it, and CloseWindow clears it
        /// once no window is active. CloseAllWindows and ShowAllWindows always end with it false.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Tutorial progress flags written by other code; only CompletedTutorialPartCount is read
        /// here, in CompleteTutorial.
        /// </summary>
        public bool MoveCompleted { get; set; }
        public bool InterfaceCompleted { get; set; }
        public bool MisbehaviourCompleted { get; set; }
        public bool TimelineCompleted { get; set; }
        public int CompletedTutorialPartCount { get; set; }

        public event OnScenarioStartClicked ScenarioStartClicked;
        public event OnGamePaused GamePaused;
        public event OnGameResumed GameResumed;
        public event OnPanelOpened PanelOpened;
        public event OnPanelClosed PanelClosed;
        public event OnGameTimeFaster GameTimeFaster;
        public event OnGameTimeSlower GameTimeSlower;
        public event OnSendEvalClicked SendEvalClicked;
        public event OnChatSend OnChatSend;

        public List<Transform> AllUiTransforms { get; set; }
        /// <summary>
        /// Panel type to its registered elements; callers that pass no element use index 0, which
        /// is the transform found at registration.
        /// </summary>
        private Dictionary<PanelTypes, List<UIElement>> Windows { get; set; }

        /// <summary>
        /// Pushes the game time to the time bar each call. With MaxGameTime 600, the first call
        /// with 600.2 sets the latch and disables the Activity button, and later calls skip that
        /// step. Tutorial mode returns before the teacher sliders are updated.
        /// </summary>
        public void Update(float gameTime, TeacherAvatar teacherAvatar)
        {
            GetWindow<PanelTopTimeController>(PanelTypes.TimeBar).SetTime(gameTime);
            if (!_isGameTimeMax && gameTime >= _state.MaxGameTime)
            {
                _isGameTimeMax = true;
                _actionsController.Buttons[PanelTypes.Activity].GetComponent<Button>().interactable = false;
            }
            if (_isTutorial) return;

            _topLeftView.UpdateSliders(teacherAvatar);
        }

        public void OnGameSpeedChanged(float timeScale)
        {
            _topController.OnGameSpeedChanged(timeScale);
        }

        /// <summary>
        /// Creates the top, bottom and mid views under the canvas; SetParent(..., false) keeps each
        /// prefab's local layout instead of its world position.
        /// </summary>
        private void InstantiateViews(Transform canvasTransform)
        {
            var topView = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiMobileTopView));
            topView.transform.SetParent(canvasTransform, false);
            topView.name = "TopView";

            var botView = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiBotView));
            botView.transform.SetParent(canvasTransform, false);
            botView.name = "BotView";

            var midView = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiMidView));
            midView.transform.SetParent(canvasTransform, false);
            midView.name = "MidView";

            // Every mid-view prefab is loaded and the "Student" entry is swapped for the mobile
            // student view. If no prefab is named "Student", FindIndex returns -1 and the indexer
            // throws ArgumentOutOfRangeException.
            var midViewChildren = KarmaResources.LoadAll<GameObject>(PrefabType.UiMidViewAll).ToList();
            var studentIndex = midViewChildren.FindIndex(x => x.name == "Student");
            midViewChildren[studentIndex] = KarmaResources.Load<GameObject>(PrefabType.StudentViewMobile);
            // Keeps the name "Student" so the instance becomes "Panel_Student", matching
            // PanelTypes.Student in the registration scan.
            midViewChildren[studentIndex].name = "Student";
            foreach (var prefab in midViewChildren)
            {
                // These prefabs are not placed as panels; MissionPopup and Speech are instead
                // instantiated on demand by ShowMissionPopup and ShowSpeech.
                if (prefab.name == "Bag" || prefab.name == "SpecStars" || prefab.name == "MissionPopup" || prefab.name == "Speech")
                    continue;
                var child = UnityEngine.Object.Instantiate(prefab, midView.transform, worldPositionStays: false);
                // Instantiate names copies "<name>(Clone)"; splitting at '(' strips the suffix, so
                // "Lecture(Clone)" becomes "Panel_Lecture".
                child.name = $"Panel_{child.name.Split('(')[0]}";
            }

            // Added last, the Dim view is the final child of the canvas and is therefore drawn
            // above the other three views.
            var dimView = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiDimView));
            dimView.transform.SetParent(canvasTransform, false);
            dimView.name = "Dim";
        }

        /// <summary>
        /// Action start and completion are forwarded to the mobile timeline chosen in the
        /// constructor.
        /// </summary>
        public void OnActionStarted(ActionStartedArgs ev)
        {
            _timelineView.OnActionStarted(ev);
        }

        public void OnActionCompleted(ActionCompletedArgs ev)
        {
            _timelineView.OnActionCompleted(ev);
        }

        /// <summary>
        /// Lazy registration for a panel type that is missing from Windows, using the same
        /// depth-first name search. When nothing is found, Windows still lacks the key, and a
        /// caller that passed no element then throws on the lookup.
        /// </summary>
        private void ReexploreWindow(PanelTypes panelType)
        {
            var panel = FindTransform(_uiRoot.transform, $"Panel_{panelType}");
            if (panel)
            {
                var window = panel.GetComponent<UIElement>();
                var list = new List<UIElement> { window };
                Windows.Add(panelType, list);
                // Initialises against the Canvas component on the UI root object.
                window.Init(_uiRoot.GetComponent<Canvas>());
            }
        }

        public void FillSliders()
        {
            _topLeftView.FillSliders();
        }

        /// <summary>
        /// Pooled speech and popup views are named "&lt;prefab&gt;(Clone)", not "Panel_...", so for
        /// them the search finds nothing and the element argument supplies the view.
        /// </summary>
        public void ShowWindow(PanelTypes panelType, UIElement element)
        {
            if (!Windows.ContainsKey(panelType))
            {
                ReexploreWindow(panelType);
            }
            // Overlay-like types (speech, lecture, mission popup, tutorial, tooltip, black screen,
            // quit confirmation) open on top of whatever is shown; any other type first closes the
            // Activity rule set.
            if (panelType != PanelTypes.Speech && panelType != PanelTypes.Lecture  && panelType != PanelTypes.MissionPopup && panelType != PanelTypes.Tutorial   && panelType != PanelTypes.StudentTooltip && panelType != PanelTypes.Black  && panelType != PanelTypes.QuitConfirmation)
            {
                // That sweep raises GameResumed, so opening a pausing window emits GameResumed
                // before the GamePaused below.
                CloseAllWindows(RuleSet.Activity, resume: true);

            }
            var window = element ?? Windows[panelType][0];
            window.ShowElement();

            if (window.IsWindow)
                IsEnabled = true;

            if (PanelOpened != null)
                PanelOpened(panelType);

            // Time pauses only for elements flagged IsWindow, and only in scenarios where
            // UiPausesTime is set.
            if (window.IsWindow && _state.Scenario.UiPausesTime)
                if (GamePaused != null)
                    GamePaused();

            Logger.OnPanelOpened(panelType);

            RearrangeWindows(window, added: true);
        }

        /// <summary>
        /// Runs the full close path: board notification, element close, possible resume,
        /// PanelClosed, logging, layout and camera focus.
        /// </summary>
        public void CloseWindow(PanelTypes panelType, UIElement element)
        {
            if (!Windows.ContainsKey(panelType))
            {
                ReexploreWindow(panelType);
            }
            var window = element ?? Windows[panelType][0];

            // Both board types notify the gaze interactions the same way when they close.
            if (panelType == PanelTypes.SmartBoard)
            {
                WhiteboardGazeInteractions.OnBoardClosed();
            }
            else if (panelType == PanelTypes.BlackBoard)
            {
                WhiteboardGazeInteractions.OnBoardClosed();
            }
            if (window != null)
                window.CloseElement();

            // Resumes only when every registered window-type element is inactive; an open chat
            // counts as closed, so chat alone never keeps the game paused.
            if (Windows.Values.All(y => y.Where(x => x.IsWindow).All(x => !x.gameObject.activeSelf || x.Type == PanelTypes.Chat)))
            {
                IsEnabled = false;
                if (GameResumed != null)
                    GameResumed();
            }
            if (PanelClosed != null)
                PanelClosed(panelType);
            Logger.OnPanelClosed(panelType);

            // Receives the element argument, which is null whenever the default panel was used.
            RearrangeWindows(element, added: false);

            // Releases the teacher avatar's zoom focus, except when the tutorial panel closes.
            if (panelType != PanelTypes.Tutorial) _playerAvatar.FocusZoomAt(null);
        }

        /// <summary>
        /// Deactivates window-type elements directly, without CloseElement, PanelClosed, logging or
        /// focus release; non-window elements stay as they are.
        /// </summary>
        public void CloseAllWindows(bool resume = true)
        {
            foreach (var panel in Windows.Values)
            {
                foreach (var widget in panel.Where(x => x.IsWindow))
                {
                    widget.gameObject.SetActive(false);
                }
            }
            IsEnabled = false;
            if (resume && GameResumed != null)
                GameResumed();
        }

        /// <summary>
        /// Closes through CloseWindow each listed element that is active, but only while
        /// PanelClosed has at least one handler. A type listed twice, such as Activity, is visited
        /// twice; the second visit finds it already inactive.
        /// </summary>
        public void CloseAllWindows(RuleSet rule, bool resume = true)
        {
            foreach (var pair in _ruleSet[rule])
            {
                foreach (var widget in Windows[pair])
                {
                    if (widget.isActiveAndEnabled && PanelClosed != null)
                        CloseWindow(pair, null);
                }
            }

            IsEnabled = false;
            if (resume && GameResumed != null)
                GameResumed();
        }

        /// <summary>
        /// Calls ShowWindow for each listed element that is inactive, or for each element when
        /// PanelClosed has no handler. It then clears IsEnabled regardless of what ShowWindow set.
        /// </summary>
        public void ShowAllWindows(RuleSet rule, bool resume = true)
        {
            foreach (var pair in _ruleSet[rule])
            {
                foreach (var widget in Windows[pair])
                {
                    if (!widget.isActiveAndEnabled || PanelClosed == null)
                        ShowWindow(pair, null);
                }
            }

            IsEnabled = false;
            if (resume && GameResumed != null)
                GameResumed();
        }

        /// <summary>
        /// Uses activeSelf, so a panel whose own object is active reports open even when a parent
        /// is inactive; the lookup throws for an unregistered type when no element is passed.
        /// </summary>
        public bool IsWindowOpen(PanelTypes panelType, UIElement element)
        {
            var window = element ?? Windows[panelType][0];
            return window.gameObject.activeSelf;
        }

        /// <summary>
        /// Collects the active window-type elements and builds a bit mask from their types. Left
        /// types give 1, right types (SpeechView, MissionPopupView) give 2, and anything else gives
        /// 4, so an open speech plus a student panel give 2|4 = 6.
        /// </summary>
        private void RearrangeWindows(UIElement element, bool added)
        {
            var shownContent = new List<UIElement>();

            foreach (var panel in Windows.Values)
            {
                foreach (var widget in panel.Where(x => x.IsWindow && x.isActiveAndEnabled))
                {
                    shownContent.Add(widget);
                }
            }
            var i = 0;
            foreach (var window in shownContent)
            {
                if (_leftViewTypes.Contains(window.GetType()))
                {
                    i |= 1;
                }
                else if (_rightViewTypes.Contains(window.GetType()))
                {
                    i |= 2;
                }
                else
                {
                    i |= 4;
                }
            }
        }

        /// <summary>
        /// The top bar's buttons take precedence over the action bar's for the same type; a type
        /// found in neither is ignored.
        /// </summary>
        public void SetButton(PanelTypes buttonType, bool buttonEnable)
        {
            Button button = null;
            if (_topController.Buttons.ContainsKey(buttonType))
                button = _topController.Buttons[buttonType].GetComponent<Button>();
            else if(_actionsController.Buttons.ContainsKey(buttonType))
                button = _actionsController.Buttons[buttonType].GetComponent<Button>();

            if (button != null)
                button.interactable = buttonEnable;
        }

        public void TogglePanelButtons(PanelTypes panelType, bool b, List<string> buttonExecs)
        {
            GetWindow(panelType).ToggleButtons(b, buttonExecs);
        }

        /// <summary>
        /// In tutorial mode windows stay open; releasing the camera focus and raising GameResumed
        /// happen in both modes.
        /// </summary>
        public void ResumeGame()
        {
            if (!_isTutorial) CloseAllWindows(resume: true);
            _playerAvatar.FocusZoomAt(null);
            if (GameResumed != null)
                GameResumed();
        }

        public void PauseGame()
        {
            if (GamePaused != null)
                GamePaused();
        }

        /// <summary>
        /// Forces the registered element active before animating it, so the animation runs even on
        /// a closed panel.
        /// </summary>
        public void Animate(PanelTypes panelType, UIElement element, bool kill)
        {
            var window = GetWindow(panelType);
            if (window)
            {
                if (!window.isActiveAndEnabled)
                    window.gameObject.SetActive(true);
                window.Animate();
            }
        }

        public void ToggleTopRightPanel(bool enable)
        {
        }

        /// <summary>
        /// Wraps each button's callback so the panel closes after the original action runs. The
        /// previous delegate is captured in a local first, because the wrapper replaces OnSelected
        /// itself.
        /// </summary>
        public void ShowStudent(StudentAvatar student, List<ActionButton> actions, PanelTypes panelType)
        {
            //register actions
            foreach (var actionButton in actions)
            {
                var action = actionButton.OnSelected;
                actionButton.OnSelected = () =>
                {
                    action();
                    CloseWindow(panelType, null);
                };
            }

            ShowWindow(panelType, null);
            // Data is set after ShowWindow, so the panel is already active when it receives the
            // student and actions.
            Windows[panelType][0].GetComponent<UIElement>().SetViewElement(student, actions);
        }

        /// <summary>
        /// Shows the tooltip only when asked, when an avatar is given and when no student window is
        /// active. In every other case, e.g. b true while the student panel is open, the tooltip is
        /// closed directly without events.
        /// </summary>
        public void ShowStudentTooltip(bool b, StudentAvatar avatar = null)
        {
            if (b && avatar != null && !Windows[PanelTypes.Student].Any(x => x.IsWindow && x.isActiveAndEnabled))
            {
                GetWindow<StudentTooltipView>(PanelTypes.StudentTooltip).Show(avatar);
                ShowWindow(PanelTypes.StudentTooltip, null);
            }
            else
            {
                var window = Windows[PanelTypes.StudentTooltip][0];
                if (window != null)
                    window.CloseElement();
            }
        }

        public void ShowStudentLog(StudentAvatar student)
        {
            // The panel is opened before the student is passed to the log view; the as-cast yields
            // null if the registered element is not a StudentLogView.
            ShowWindow(PanelTypes.StudentLog, null);
            (Windows[PanelTypes.StudentLog][0] as StudentLogView).ShowStudent(student);
        }

        public void SetStudentBar(StudentAvatar student)
        {
            // The bar is visible exactly when a student is given; the Unity object test skips
            // naming for null or destroyed avatars.
            Windows[PanelTypes.StudentBar][0].gameObject.SetActive(student != null);
            if (student)
                (Windows[PanelTypes.StudentBar][0] as StudentBarView).SetStudentName(student);
        }

        public void SetClassParameters(TeacherParams teacherParams)
        {
            (Windows[PanelTypes.Parameters][0] as ParametersView).UpdateAverageButtonValues(teacherParams);
        }

        /// <summary>
        /// The student must belong to one of the avatars gathered in the constructor, since the
        /// matched avatar is used without a null check.
        /// </summary>
        public void StudentParamsUpdated(MindSnapshot prms, Student student)
        {
            var changedStudent = _studentAvatars.Find(sAv => sAv.Student == student);
            changedStudent.RefreshOverlayText();
        }

        public void SetTimeline(IFlowManager fm)
        {
            _timelineView.SetFlowManager(fm);
        }

        /// <summary>
        /// The returned button transforms are appended to AllUiTransforms so ShowTutorialArrow can
        /// find activity buttons by name.
        /// </summary>
        public void SetActivities(List<ActionButton> buttons)
        {
            var transforms = GetWindow<ActivityView>(PanelTypes.Activity).SetActivities(_state, buttons);
            AllUiTransforms.AddRange(transforms);
        }

        public void SetActivityButtonActive(string buttonTypeName, bool isActive)
        {
            GetWindow<ActivityView>(PanelTypes.Activity).SetButtonActive(buttonTypeName, isActive);
        }

        /// <summary>
        /// Passes this class's own event fields by ref, which C# allows inside the declaring class,
        /// so the top bar can attach its play/pause handlers to them.
        /// </summary>
        public void SetPlayPauseButton(Action action)
        {
            GetWindow<NewPanelTopController>(PanelTypes.TopBar)
                .SetPlayPauseButton(action, ref GamePaused, ref GameResumed);
        }

        public void SetPlugs(List<ActionButton> buttons)
        {
            (Windows[PanelTypes.CablePanel][0] as CablePanelView).SetPlugs(buttons);
        }

        public void SetBag(List<ActionButton> images)
        {
        }

        public void SetMissionsList(Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> getMissionsList)
        {
            (Windows[PanelTypes.Mission][0] as MissionView).SetMissionListUpdaterFunc(getMissionsList);
        }

        /// <summary>
        /// Evaluates the supplied function once, immediately, and hands the record to the log view;
        /// the panel itself is not opened here.
        /// </summary>
        public void ShowTeacherLog(Func<LectureRecord> lectureRecord)
        {
            GetWindow<TeacherLogView>(PanelTypes.TeacherLog).SetLectureRecord(lectureRecord());
        }

        public void SetGameInfo(ApplicationConfig appConfig, UnityGameState unityGameState, int scenarioId)
        {
        }

        /// <summary>
        /// The quit view receives the game state as well as the action for its confirm button.
        /// </summary>
        public void SetQuitGameAction(Action action)
        {
            var window = GetWindow<QuitConfirmationView>(PanelTypes.QuitConfirmation);
            window.SetGameState(_state);
            window.SetYesButtonAction(action);
        }

        /// <summary>
        /// The original delegate is copied before action is reassigned; otherwise the lambda, which
        /// captures the variable, would call itself. After the supplied action, the tutorial start
        /// panel closes.
        /// </summary>
        public void SetTutorialFreeRoamAction(Action action)
        {
            var actionCopy = action;
            action = () =>
            {
                actionCopy();
                CloseWindow(PanelTypes.TutorialBegin, null);
            };
            GetWindow<TutorialBeginView>(PanelTypes.TutorialBegin).SetFreeRoamButtonAction(action);
        }

        /// <summary>
        /// Same wrapping as the free-roam action, applied to the begin-tutorial button.
        /// </summary>
        public void SetTutorialBeginAction(Action action)
        {
            var actionCopy = action;
            action = () =>
            {
                actionCopy();
                CloseWindow(PanelTypes.TutorialBegin, null);
            };
            GetWindow<TutorialBeginView>(PanelTypes.TutorialBegin).SetBeginTutorialButtonAction(action);
        }

        /// <summary>
        /// Reuses a pooled speech view when available; otherwise a new one is created under the
        /// speech container and linked to the pool. Speech is an overlay type, so showing it leaves
        /// other panels open.
        /// </summary>
        public SpeechView ShowSpeech(string speechText, Func<float> percentage = null)
        {
            SpeechView view;
            if (_speechesPool.Count > 0)
            {
                view = _speechesPool.Pop();
            }
            else
            {
                view = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.Speech), _speechViewsParent).GetComponent<SpeechView>();
                view.SetPool(_speechesPool);
            }
            view.Text = speechText;
            view.PercentageFunc = percentage;
            ShowWindow(PanelTypes.Speech, view);
            // Moving the view to first sibling places the newest speech first among its siblings.
            view.transform.SetAsFirstSibling();
            // With no progress function, the speech closes after max(length × 0.05, 5) seconds: 60
            // characters give 3, raised to 5, and 200 give 10. The coroutine runs on the view, so
            // deactivating it stops the timer.
            if (percentage == null) view.StartCoroutine(PopupTimer(Mathf.Max(speechText.Length * 0.05f, 5f), view));

            return view;
        }

        /// <summary>
        /// Pooled popups are reparented to the spawn point and new ones are created there. Either
        /// way the popup starts at the spawn origin and is sent toward the mission container in the
        /// stack view.
        /// </summary>
        public MissionPopupView ShowMissionPopup(string popupTitle, string popupText, bool closeAutomatically)
        {
            MissionPopupView view;
            if (_missionPopupsPool.Count > 0)
            {
                view = _missionPopupsPool.Pop();
                view.transform.SetParent(_missionSpawnPoint);
            }
            else
            {
                view = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.MissionPopup), _missionSpawnPoint).GetComponent<MissionPopupView>();
                view.Init(_uiRoot.transform.Find(CanvasName).GetComponent<Canvas>());
                view.SetPool(_missionPopupsPool);
            }
            view.Title = popupTitle;
            view.Text = popupText;
            view.transform.localPosition = Vector3.zero;
            view.SetTarget(_missionPopupViewsParent);
            view.transform.SetAsFirstSibling();

            ShowWindow(PanelTypes.MissionPopup, view);

            // Auto-closing popups close after a fixed 6 seconds via PopupTimer.
            if (closeAutomatically) view.StartCoroutine(PopupTimer(6f, view));

            return view;
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so a slowed game stretches the delay. The specific
        /// element is then closed through CloseWindow under PanelTypes.MissionPopup, which is the
        /// type that PanelClosed and logging report.
        /// </summary>
        private IEnumerator PopupTimer(float duration, UIElement window)
        {
            yield return new WaitForSeconds(duration);

            CloseWindow(PanelTypes.MissionPopup, window);
        }

        /// <summary>
        /// The action must be a TeacherLecture; the cast throws InvalidCastException otherwise.
        /// </summary>
        public void ShowLecture(ExecutableAction teacherLectureExec)
        {
            _subtextController.ShowSubtext(teacherLectureExec);
            GetWindow<LectureChangeNotificationController>(PanelTypes.LectureChangeNotification).ShowNotificationForLesson((ScenarioManagerLibrary.LectureFlowNamespace.TeacherLecture)teacherLectureExec.Action);
        }

        /// <summary>
        /// tutText must be the name of a StringId member, or Enum.Parse throws ArgumentException.
        /// The OK callback closes the tutorial panel.
        /// </summary>
        public void ShowTutorialText(ScenarioManagerLibrary.LectureFlowNamespace.TutorialRect rect, string tutText, bool showOk, string title = "")
        {
            ShowWindow(PanelTypes.Tutorial, null);
            var text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString((ScenarioManagerLibrary.LocalizationNamespace.StringId)
                Enum.Parse(typeof (ScenarioManagerLibrary.LocalizationNamespace.StringId), tutText));
            var tutView = GetWindow<TutorialView>(PanelTypes.Tutorial);
            tutView.SetText(rect, text, () =>
            {
                CloseWindow(PanelTypes.Tutorial, null);
            }, showOk, title);
        }

        public void ForceUpdateTimeline()
        {
            _timelineView.Recalculate(null);
        }

        /// <summary>
        /// An empty name clears the highlight. Otherwise the name is first matched exactly against
        /// AllUiTransforms, skipping destroyed entries, and then tried as a PanelTypes name.
        /// </summary>
        public void ShowTutorialArrow(string highlightedButtonName)
        {
            var tutView = GetWindow<TutorialView>(PanelTypes.Tutorial);

            if (!string.IsNullOrEmpty(highlightedButtonName))
            {
                
                var uiTransform = AllUiTransforms.Find(delegate (Transform target)
                {
                    if (target == null)
                        return false;
                    
                    return string.Equals(target.name, highlightedButtonName);
                });

                if (uiTransform)
                {
                    tutView.HighlightPoint(uiTransform.gameObject);

                    // The second '_'-separated segment names an action; for a name like
                    // "Button_Lecture", "Assets.Scripts.Actions.LectureExecutable" is resolved. If
                    // that type exists, the activity view also focuses the highlighted button.
                    if (highlightedButtonName.Contains('_'))
                    {
                        var actionPrefix = highlightedButtonName.Split('_')[1];
                        var actionExec = Type.GetType("Assets.Scripts.Actions." + actionPrefix + "Executable") != null;

                        if (actionExec)
                        {
                            GetWindow<ActivityView>(PanelTypes.Activity)
                                .FocusShownButton(uiTransform.gameObject);
                        }
                    }
                }
                else
                {
                    // When no transform matches, the name is treated as a panel type, and its
                    // registered element is highlighted instead.
                    var enumValue = ScenarioManagerLibrary.Common.Util.GetEnum<PanelTypes>(highlightedButtonName);

                    if (Windows.ContainsKey(enumValue))
                    {
                        var element = Windows[enumValue][0].gameObject;

                        // For Timeline, the last entry of the mobile timeline is targeted when one
                        // exists; otherwise the registered timeline element is kept.
                        if (enumValue == PanelTypes.Timeline)
                        {
                            // Return the element of the last entry of the timeline
                            var newElement = GetWindow<MobileTimelineView>(PanelTypes.MobileTimeline)
                                .GetLastEntryGo();
                            if (newElement != null)
                                element = newElement;
                        }
                        
                        tutView.HighlightPoint(element);
                    }
                    else
                    {
                        Debug.LogError("Panel to point the arrow at couldn't be found : " + highlightedButtonName);
                    }
                }
            }
            else
            {
                tutView.HighlightPoint(null);
            }
        }

        /// <summary>
        /// Highlights the mission button and shows a self-closing popup, plus the mission speech
        /// when requested and non-empty. The type test is exact, so only a first required action of
        /// type PlugCable, not a subclass, sets the cable panel's answer.
        /// </summary>
        public void ShowMission(MissionMediator missionMediator, bool showSpeech)
        {
            (Windows[PanelTypes.TopBar][0] as NewPanelTopController).SetMissionButtonHighlight(true);

            ShowMissionPopup(
                ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.MissionTitle1),
                missionMediator.Mission.MissionText, true);

            if (!string.IsNullOrEmpty(missionMediator.Mission.SpeechText) && showSpeech)
            {
                ShowSpeech(missionMediator.Mission.SpeechText);
            }

            if (missionMediator.Record.Mission.RequiredActions.Count != 0 &&
                missionMediator.Record.Mission.RequiredActions[0].GetType() ==
                typeof (ScenarioManagerLibrary.LectureFlowNamespace.PlugCable))
            {
                (Windows[PanelTypes.CablePanel][0] as CablePanelView).SetCorrectAnswer(
                    (missionMediator.Record.Mission.RequiredActions[0] as ScenarioManagerLibrary.LectureFlowNamespace.PlugCable).CableType);
                ShowCablePanel(missionMediator.Record.Mission.RequiredActions[0].Text);
            }
        }


        /// <summary>
        /// Success uses the second mission title and any other state the third; the speech is shown
        /// only on success. The cable panel is closed under the same exact PlugCable test used when
        /// the mission was shown.
        /// </summary>
        public void CompleteMission(MissionMediator missionMediator, bool showSpeech)
        {
            (Windows[PanelTypes.TopBar][0] as NewPanelTopController).SetMissionButtonHighlight(true);
            ShowMissionPopup(
                missionMediator.MissionState == MissionState.Succesful
                    ? ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.MissionTitle2)
                    : ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.MissionTitle3),
                missionMediator.Mission.MissionText, true);

            if (showSpeech && missionMediator.MissionState == MissionState.Succesful)
            {
                if (!string.IsNullOrEmpty(missionMediator.Mission.SpeechText))
                {
                    ShowSpeech(missionMediator.Mission.SpeechText);
                }
            }
            if (missionMediator.Record.Mission.RequiredActions.Count > 0 &&
                missionMediator.Record.Mission.RequiredActions[0].GetType() ==
                typeof (ScenarioManagerLibrary.LectureFlowNamespace.PlugCable))
                CloseCablePanel();
        }

        /// <summary>
        /// Closes everything, detaches and closes the chat, and shows the tutorial score with the
        /// completed part count. The top bar and the action bar's parent are then hidden.
        /// </summary>
        public void CompleteTutorial()
        {
            CloseAllWindows(resume: true);
            var window = GetWindow<ChatView>(PanelTypes.Chat);
            window.OnChatSend -= OnChatSendCallback;
            window.CloseChatView();

            ShowWindow(PanelTypes.Score, null);
            GetWindow<ScoreView>(PanelTypes.Score).SetResultsTutorial(CompletedTutorialPartCount);

            _topController.gameObject.SetActive(false);

            _topLeftView.ClearArrows();
            _actionsController.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// A run with no active tutorial shows the mobile score panel, otherwise the regular score
        /// panel; in both cases the view is read as MobileScoreView.
        /// </summary>
        public void CompleteLecture(EndGameReport report)
        {
            Debug.Log("Lecture Finshed!!");
            CloseAllWindows(resume: true);
            var window = GetWindow<ChatView>(PanelTypes.Chat);
            window.OnChatSend -= OnChatSendCallback;
            window.CloseChatView();
            var viewType = PanelTypes.Score;

            if(InterLevelData.ActiveTutorial == null) 
            {
                viewType = PanelTypes.MobileScore;
            }
            ShowWindow(viewType, null);
            GetWindow<MobileScoreView>(viewType).SetResults(report);
            // The mobile chrome is swept after the score is shown; that sweep only closes panels
            // while PanelClosed has a handler.
            CloseAllWindows(RuleSet.MobileClickStudent, resume: true);

            _topController.gameObject.SetActive(false);

            _topLeftView.ClearArrows();
            _actionsController.transform.parent.gameObject.SetActive(false);
        }

        public void ShowCablePanel(string text)
        {
        }

        public void CloseCablePanel()
        {
        }

        public void InitializeDealingFeedback(int dealingStarCount)
        {
            _dealingFeedbackView.GiveFeedback(dealingStarCount);
        }

        public GameObject GetTabletGo()
        {
            return Windows[PanelTypes.Tablet][0].gameObject;
        }

        /// <summary>
        /// Clones the object into a world-space canvas and copies the "Placeholder" child's rect
        /// layout onto the clone. It then flattens each descendant's local z to 0 and disables any
        /// BoardAppView on the copy.
        /// </summary>
        private void DuplicateIntoWSCanvas(GameObject obj, Transform WSCanvas)
        {
            var placeholder = WSCanvas.Find("Placeholder");

            var go = UnityEngine.Object.Instantiate(obj);
            go.name = "UI";
            go.transform.SetParent(WSCanvas);

            (go.transform as RectTransform).CopyFrom(placeholder as RectTransform);

            var rectTransforms = go.GetComponentsInChildren<Transform>();

            foreach (var rectTransform in rectTransforms)
            {
                if (rectTransform == go.transform)
                    continue;
                rectTransform.localPosition = new Vector3(rectTransform.localPosition.x,
                    rectTransform.localPosition.y, 0);

                var v = rectTransform.GetComponent<BoardAppView>();
                if (v)
                    v.enabled = false;
            }
        }

        /// <summary>
        /// Black is an overlay type, so the flash plays without closing the panels already open.
        /// </summary>
        public void BlackScreenFlash(float duration)
        {
            ShowWindow(PanelTypes.Black, null);
            GetWindow<BlackScreenView>(PanelTypes.Black)
                .Flash(duration);
        }

        /// <summary>
        /// Returns the chat view's answer for the Enter key.
        /// </summary>
        public bool OnPressedEnter()
        {
            return GetWindow<ChatView>(PanelTypes.Chat).OnPressedEnter();
        }

        /// <summary>
        /// Chat sends from the view are relayed to this class's OnChatSend event.
        /// </summary>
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
            GetWindow<ChatView>(PanelTypes.Chat).DisableNotifications = disableNotifications;
        }

        public void ShowConnectionLost()
        {
        }

        public void OnPlayerConnected(string playerName)
        {
        }

        public void OnPlayerDisconnected(string playerName)
        {
        }

        public void OnStartButtonDisabled()
        {
            _startButton.Disable();
        }

        public void DisableWaitSpecsPanel()
        {
            GetWindow<UIElement>(PanelTypes.WaitSpecLoad).CloseElement();
        }

        public void SetSpecStarCount(string specName, int starCount)
        {
            GetWindow<ScoreView>(PanelTypes.Score).ReceiveStarCount(specName, starCount);
        }

        public void ClearWaitTeacherPanel()
        {
        }

        /// <summary>
        /// Only the subtext controller's state travels over the Photon stream, so Serialize and
        /// Deserialize must stay mirrored.
        /// </summary>
        public void Serialize(PhotonStream stream)
        {
            _subtextController.Serialize(stream);
        }

        public void Deserialize(PhotonStream stream)
        {
            _subtextController.Deserialize(stream);
        }

        /// <summary>
        /// Depth-first, pre-order search that checks the node itself first and then recurses
        /// through each child, including inactive ones. It returns the first exact name match, or
        /// null when there is none.
        /// </summary>
        private Transform FindTransform(Transform parent, string name)
        {
            if (parent.name.Equals(name))
            {
                return parent;
            }

            foreach (Transform t in parent)
            {
                var output = FindTransform(t, name);
                if (output != null)
                {
                    return output;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads element 0 for the type: an unregistered type throws KeyNotFoundException, and an
        /// element that is not a T yields null.
        /// </summary>
        private T GetWindow<T>(PanelTypes panelType) where T : UIElement
        {
            return Windows[panelType][0] as T;
        }

        private UIElement GetWindow(PanelTypes panelType)
        {
            return Windows[panelType][0];
        }

        public UnityGameState GetGameState()
        {
            return _state;
        }
    }
}
