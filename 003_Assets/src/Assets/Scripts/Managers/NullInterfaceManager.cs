/*
 * Builds a minimal UI for the interface manager. The constructor instantiates the UI root and
 * mid-view prefabs and adds a copy of the score panel. It hooks the startup button to
 * ScenarioStartClicked and indexes each panel named "Panel_" plus a PanelTypes value found in the
 * hierarchy. ShowWindow and CloseWindow look panels up in that index, searching the hierarchy
 * again for a type not yet indexed. They show or hide the panel and raise the opened, closed,
 * pause and resume events, while IsEnabled tracks whether a window-type element is open. Nearly
 * all other members are empty or return null or false.
 */
namespace Assets.Scripts.Managers
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Actions;
    using UI;
    using UnityEngine;

    using ExecutableAction = Actions.ExecutableAction;
    using ActionCompletedArgs = Actions.ActionCompletedArgs;
    using ActionStartedArgs = Actions.ActionStartedArgs;
    using ITechExecutable = Assets.Scripts.Actions.Interfaces.ITechExecutable;
    using Student = ScenarioManagerLibrary.ScenarioEnvironmentNamespace.Student;
    using TeacherParams = ScenarioManagerLibrary.ScenarioEnvironmentNamespace.TeacherParams;
    using MindSnapshot = ScenarioManagerLibrary.ScenarioEnvironmentNamespace.MindSnapshot;
    using Random = UnityEngine.Random;
    using TutorialRect = ScenarioManagerLibrary.LectureFlowNamespace.TutorialRect;

    #endregion Using Directives

    public class NullInterfaceManager : IInterfaceManager
    {
        #region Fields

        /// <summary>
        /// Root of the instantiated UI prefab; FindTransform searches beneath it whenever panels
        /// are indexed.
        /// </summary>
        private readonly GameObject _uiRoot;
        #endregion

        #region Constructors

        public NullInterfaceManager()
        {
            this.Windows = new Dictionary<PanelTypes, List<UIElement>>();

            // The loaded prefabs are used only to pick the first one whose name contains "Score";
            // the others are not instantiated.
            List<GameObject> tempWindows = KarmaResources.LoadAll<GameObject>(PrefabType.UiMidViewAll).ToList();
            GameObject tempScorePanel =
                tempWindows.Find(x => x.name.Contains("Score"));


            this._uiRoot = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.Ui)); 
            this._uiRoot.name = "UIPrefab";
            var newCanvas = _uiRoot.transform.Find("NewCanvas");
            var innerView = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiMidView));

            // The mid view goes under the NewCanvas child of the root. Passing false to SetParent
            // keeps the prefab's local layout instead of preserving its world position.
            innerView.transform.SetParent(newCanvas, false);
            innerView.name = "MidView";

            GameObject panel = UnityEngine.Object.Instantiate(tempScorePanel);
            panel.transform.SetParent(innerView.transform, false);
            // Unity names instantiated copies with a "(Clone)" suffix, so splitting at '('
            // restores the prefab name. For example, a prefab named "Score" becomes "Panel_Score",
            // the exact name the loop below searches for PanelTypes.Score.
            panel.name = "Panel_" + panel.name.Split('(')[0];

            // The StartupButton path must exist under NewCanvas with a StartupScenarioView on it.
            // Its clicks are relayed to ScenarioStartClicked only while that event has
            // subscribers.
            var startButton = newCanvas.Find("MidView/Panel_Start/StartupButton")
    .GetComponent<StartupScenarioView>();
            startButton.OnClicked += () =>
            {
                if (this.ScenarioStartClicked != null) this.ScenarioStartClicked();
            };

            // Indexes each PanelTypes value whose "Panel_" plus value-name object exists anywhere
            // under the root. A value without such a panel gets no entry and is searched for again
            // on its first ShowWindow or CloseWindow.
            foreach (object type in Enum.GetValues(typeof(PanelTypes)))
            {
                Transform found = this.FindTransform(this._uiRoot.transform, "Panel_" + type);
                // Unity's bool conversion of a Transform is false for null, so a missing panel is
                // skipped and nothing is added for it.
                if (found)
                {
                    var element = found.GetComponent<UIElement>();
                    var panelTypes = new List<UIElement> { element };
                    this.Windows.Add((PanelTypes)type, panelTypes);
                    // Each indexed element is initialised with the Canvas on NewCanvas.
                    element.Init(newCanvas.GetComponent<Canvas>());
                }
            }

            // Hides the copied score panel until it is requested. No handler can be subscribed yet
            // inside the constructor, so the PanelClosed and GameResumed checks in CloseWindow
            // find none.
            this.CloseWindow(PanelTypes.Score, null);


        }

        #endregion

        #region Properties: IInterfaceManager Implementation

        /// <summary>
        ///     Is any window opened
        /// </summary>
        public bool IsEnabled { get; set; }
        public bool MoveCompleted { get; set; }
        public bool InterfaceCompleted { get; set; }
        public bool MisbehaviourCompleted { get; set; }
        public bool TimelineCompleted { get; set; }
        public int CompletedTutorialPartCount { get; set; }
        #endregion

        #region Other Events

        public event OnScenarioStartClicked ScenarioStartClicked;
        public event OnGamePaused GamePaused;
        public event OnGameResumed GameResumed;
        public event OnPanelOpened PanelOpened;
        public event OnPanelClosed PanelClosed;
        public event OnGameTimeFaster GameTimeFaster;
        public event OnGameTimeSlower GameTimeSlower;
        public event OnSendEvalClicked SendEvalClicked;
        public event OnSoundSettingChanged SoundSettingChanged;
        public event OnChatSend OnChatSend;

        #endregion

        #region Properties

        /// <summary>
        ///     Dictionary of Interface windows
        /// </summary>
        private Dictionary<PanelTypes, List<UIElement>> Windows { get; set; }
        #endregion

        /// <summary>
        /// Raises SoundSettingChanged with the new value; with no subscribers the call does
        /// nothing.
        /// </summary>
        public void OnSoundSettingChanged(float val)
        {
            if (this.SoundSettingChanged != null)
            {
                this.SoundSettingChanged(val);
            }
        }

        #region Helpers

        /// <summary>
        /// Depth-first, pre-order search: the parent itself is checked first, then each direct
        /// child's subtree in order. The first exact name match is returned, or null when nothing
        /// under parent matches.
        /// </summary>
        private Transform FindTransform(Transform parent, string name)
        {
            if (parent.name.Equals(name)) return parent;
            foreach (Transform child in parent)
            {
                var found = this.FindTransform(child, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Both overloads read the first element of the panel's list. A type missing from the index
        /// throws KeyNotFoundException, and the generic overload returns null if that element is
        /// not a T.
        /// </summary>
        private T GetWindow<T>(PanelTypes panelType) where T : UIElement
        {
            return this.Windows[panelType][0] as T;
        }

        private UIElement GetWindow(PanelTypes panelType)
        {
            return this.Windows[panelType][0];
        }

        #endregion

        #region Methods: IInterfaceManager Implementation

        /// <summary>
        ///     Show Chosen Window
        /// </summary>
        /// <param name="panelType">Type of panel (window) to show</param>
        public void ShowWindow(PanelTypes panelType, UIElement element)
        {
            // A type not yet indexed is searched for again. If it is still missing and element is
            // null, the lookup below throws KeyNotFoundException.
            if (!this.Windows.ContainsKey(panelType))
            {
                this.ReexploreWindow(panelType);
            }


            // These overlay types open on top of whatever is shown. Any other type first calls
            // CloseAllWindows(RuleSet.Activity), whose body in this class is empty, so no other
            // window is closed here.
            if (panelType != PanelTypes.Speech &&
                panelType != PanelTypes.Lecture &&
                panelType != PanelTypes.MissionPopup &&
                panelType != PanelTypes.Tutorial &&
                panelType != PanelTypes.StudentTooltip &&
                panelType != PanelTypes.Black &&
                panelType != PanelTypes.QuitConfirmation)
            {
                this.CloseAllWindows(RuleSet.Activity);
            }

            // A passed element takes precedence, and in that case the index is not read at all.
            UIElement uiElement = element ?? this.Windows[panelType][0];
            uiElement.ShowElement();

            // Only elements flagged IsWindow mark the interface as enabled and pause the game.
            // PanelOpened fires for every type, between those two steps.
            if (uiElement.IsWindow)
            {
                this.IsEnabled = true;
            }
            if (this.PanelOpened != null)
                this.PanelOpened(panelType);

            if (uiElement.IsWindow)
            {
                if (this.GamePaused != null)
                    this.GamePaused();
            }
            Logger.OnPanelOpened(panelType);
        }


        /// <summary>
        ///     Close Chosen Window
        /// </summary>
        /// <param name="panelType">Type of Panel (window) to close</param>
        public void CloseWindow(PanelTypes panelType, UIElement element)
        {
            if (!this.Windows.ContainsKey(panelType))
            {
                this.ReexploreWindow(panelType);
            }
            // PanelClosed fires before the element's CloseElement runs.
            if (this.PanelClosed != null)
                this.PanelClosed(panelType);

            UIElement uiElement = element ?? this.Windows[panelType][0];
            uiElement.CloseElement();

            // The game resumes only when every IsWindow element in every list has its own active
            // flag off. activeSelf ignores parents, so a window under an inactive parent still
            // counts as open. With no IsWindow elements at all, All is true and the game resumes.
            if (this.Windows.Values.All(y => y.Where(x => x.IsWindow).All(x => !x.gameObject.activeSelf)))
            {
                this.IsEnabled = false;
                if (this.GameResumed != null)
                    this.GameResumed();
            }
            Logger.OnPanelClosed(panelType);

        }

        /// <summary>
        ///     Close all windows
        /// </summary>
        public void CloseAllWindows(bool resume = true)
        {
            // Window elements are deactivated directly with SetActive rather than CloseElement, so
            // PanelClosed and the logger are not notified.
            foreach (List<UIElement> elemType in this.Windows.Values)
            {
                foreach (UIElement element in elemType.Where(x => x.IsWindow))
                {
                    element.gameObject.SetActive(false);
                }
            }
            this.IsEnabled = false;
            // IsEnabled is cleared either way; passing resume as false leaves resuming the game to
            // the caller.
            if (resume)
                if (this.GameResumed != null)
                    this.GameResumed();
        }

        public void CloseAllWindows(RuleSet rule, bool resume = true)
        {

        }

        /// <summary>
        ///     Is Specified window open(element  argument is used when there is multiple panel about the same framework
        /// </summary>
        /// <param name="panelType">Type of Window</param>
        public bool IsWindowOpen(PanelTypes panelType, UIElement element)
        {
            // Returns false whatever the index holds.
            return false;
        }


        /// <summary>
        ///     Activity is completed notification
        /// </summary>
        /// <param name="updater">Update interface interface</param>
        public void ActionCompleted(IInterfaceUpdater updater)
        {
        }

        /// <summary>
        ///     Activates or deactivates buttons
        /// </summary>
        /// <param name="buttonType">Type of button</param>
        /// <param name="buttonEnable">Is button enabled</param>
        public void SetButton(PanelTypes buttonType, bool buttonEnable)
        {
        }

        /// <summary>
        ///     Shows Speech
        /// </summary>
        /// <param name="speechText">Speech Text</param>
        /// <param name="percentage">Function to show show time of speech</param>
        public SpeechView ShowSpeech(string speechText, Func<float> percentage = null)
        {
            return null;
        }

        /// <summary>
        /// Show Lecture Action in Timeline
        /// </summary>
        public void ShowLecture(ExecutableAction teacherLectureExec)
        {

        }
        public void ShowTutorialText(TutorialRect rect, string tutText, bool showOk, string title)
        {

        }
        public void ShowTutorialArrow(string highlightedButtonName)
        {

        }
        public void CompleteTutorial()
        {
        }
        /// <summary>
        /// Adds given information to the lecture action list in UI
        /// </summary>
        /// <param name="report">Report of completed lecture</param>
        public void CompleteLecture(EndGameReport report)
        {
        }

        public void OnActionStarted(ActionStartedArgs ev)
        {
        }

        public void OnActionCompleted(ActionCompletedArgs ev)
        {
        }
        #endregion

        private void ReexploreWindow(PanelTypes panelType)
        {
            // Uses the same lookup as the constructor, but Init receives the Canvas component of
            // the root itself rather than the one on NewCanvas. If the panel is not found, nothing
            // is added.
            Transform found = this.FindTransform(this._uiRoot.transform, "Panel_" + panelType);
            if (found)
            {
                var element = found.GetComponent<UIElement>();
                var panelTypes = new List<UIElement> { element };
                this.Windows.Add(panelType, panelTypes);
                element.Init(_uiRoot.GetComponent<Canvas>());
            }
        }

        public void Update(float time, TeacherAvatar teacherAvatar)
        {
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

        public void FillSliders()
        {
        }


        public void ShowTechTooltip(ITechExecutable techExecutable)
        {
        }
        public void HideTechTooltip()
        {
        }

        public void ShowStudent(StudentAvatar student, List<ActionButton> actions,
            PanelTypes panelType)
        {
        }

        public void ShowStudentLog(StudentAvatar student)
        {
        }

        public void SetStudentBar(StudentAvatar student)
        {
        }

        public void StudentParamsUpdated(MindSnapshot prms, Student student)
        {

        }

        public void ShowStudentTooltip(bool b, StudentAvatar avatar = null)
        {
        }

        public void SetActivities(List<ActionButton> buttons)
        {
        }

        public void SetActivityButtonActive(string buttonTypeName, bool isActive)
        {
        }


        public void SetPlayPauseButton(Action action)
        {
        }

        public void SetPlugs(List<ActionButton> buttons)
        {
        }

        public void SetBag(List<ActionButton> getBagButtons)
        {
        }


        public void SetClassParameters(TeacherParams tParams)
        {
        }

        public void SetTutorialFreeRoamAction(Action action)
        {
        }

        public void SetTutorialBeginAction(Action action)
        {
        }

        public void SetGoToStatPageAction(Action action)
        {

        }

        public void BlackScreenFlash(float duration)
        {
        }

        public void SetGameInfo(ApplicationConfig appConfig, UnityGameState unityGameState, int scenarioId)
        {
        }

        public void SetQuitGameAction(Action action)
        {
        }

        public void ResumeGame()
        {
        }

        public void PauseGame()
        {
        }

        public UnityGameState GetGameState()
        {
            return null;
        }

        public void InitializeDealingFeedback(int dealingStarCount)
        {
        }

        public bool OnPressedEnter()
        {
            return false;
        }

        public void ChatReceived(string msg, Color color, MessageType type)
        {
        }

        public void ChatNotificationSettingChanged(bool disableNotifications)
        {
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
            // Disables the first active StartupScenarioView that Unity finds in the loaded scenes.
            UnityEngine.Object.FindObjectOfType<StartupScenarioView>().Disable();
        }

        public void Deserialize(PhotonStream stream)
        {
        }

        public void Serialize(PhotonStream stream)
        {
            // Writes exactly one zero Vector2 per call, while Deserialize here reads nothing from
            // the stream.
            stream.SendNext(Vector2.zero);
        }

        public void ClearWaitTeacherPanel()
        {
        }

        public void ShowTeacherLog(Func<LectureRecord> lectureRecord)
        {
        }

        public void SetTimeline(IFlowManager flowManager)
        {
        }

        public void OnGameSpeedChanged(float timeScale)
        {
        }

        public void TogglePanelButtons(PanelTypes panelType, bool b, List<string> buttonExecs)
        {
        }

        public GameObject GetTabletGo()
        {
            return null;
        }

        public void ToggleTopRightPanel(bool enable)
        {
        }

        public void DisableWaitSpecsPanel()
        {
        }

        public void SetSpecStarCount(string specName, int starCount)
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
