/*
 * Contract for the game interface: panels named by PanelTypes are opened, closed, queried,
 * animated and toggled. The UI shows speech, lectures, missions, tutorial text, student panels and
 * meters, chat and scores. Control events such as scenario start, pause, resume, speed changes,
 * panel open or close and evaluation submit go outward through events. Behaviour and data come in
 * as Action and Func arguments, and the flow manager comes in through SetTimeline. Update is
 * driven with elapsed time and the teacher avatar, and panel state can travel through a
 * PhotonStream.
 */
using Assets.Scripts.Actions;
using Assets.Scripts.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// The parameterless delegates here carry no data; a listener learns only that the event
    /// occurred.
    /// </summary>
    public delegate void OnScenarioStartClicked();

    public delegate void OnPanelOpened(PanelTypes panelType);

    public delegate void OnPanelClosed(PanelTypes panelType);

    public delegate void OnGameTimeFaster();

    public delegate void OnGameTimeSlower();

    public delegate void OnGamePaused();

    public delegate void OnGameResumed();

    /// <summary>
    /// Carries answers keyed and valued by string, plus a star count; this signature puts no bound
    /// on starCount.
    /// </summary>
    public delegate void OnSendEvalClicked(Dictionary<string, string> results, int starCount);

    public delegate void OnSoundSettingChanged(float val);


    /// <summary>
    /// Selects the panel for ShowWindow, CloseWindow, IsWindowOpen, SetButton, TogglePanelButtons
    /// and Animate. None is 0 and the default, and later values follow declaration order, so
    /// inserting a member shifts every value below it.
    /// </summary>
    public enum PanelTypes
    {
        None,
        Black,
        Bag,
        Tablet,
        Activity,
        Hint,
        Mission,
        MissionPopup,
        Student,
        Parameters,
        SeatPlan,
        Map,
        Settings,
        Help,
        QuitConfirmation,
        Speech,
        TopBar,
        RightBar,
        TimeBar,
        ActionBar,
        MobileActionBar,
        StudentManager,
        Lecture,
        Score,
        SmartBoard,
        StudentLog,
        BlackBoard,
        CablePanel,
        Chat,
        StudentBar,
        StudentBios,
        TeacherLog,
        ConnLost,
        PlayPause,
        Faster,
        Slower,
        Tutorial,
        TutorialBegin,
        Timeline,
        MobileTimeline,
        Subtext,
        MobileSubtext,
        Stars,
        WaitTeacherStart,
        WaitSpecLoad,
        StudentTooltip,
        Evaluation,
        VideoStream,
        HelpPanel,
        ScenarioInfoPanel,
        TopScenarioInfo,
        DealingFeedback,
        LectureChangeNotification,
        Options,
        MobileOptions,
        MobileScore,
        Media,
        StackView,
        TopLeftBar,
        MissionSpawn
    }

    public interface IInterfaceManager
    {
        /// <summary>
        /// The tutorial flags and CompletedTutorialPartCount below are all read-write, so any
        /// holder of the interface can set or reset them.
        /// </summary>
        bool IsEnabled { get; set; }

        bool MoveCompleted { get; set; }

        bool InterfaceCompleted { get; set; }

        bool MisbehaviourCompleted { get; set; }

        bool TimelineCompleted { get; set; }
         
        int CompletedTutorialPartCount { get; set; }

        //Control Panel Events
        event OnScenarioStartClicked ScenarioStartClicked;

        event OnGamePaused GamePaused;
        event OnGameResumed GameResumed;

        event OnPanelOpened PanelOpened;
        event OnPanelClosed PanelClosed;

        event OnGameTimeFaster GameTimeFaster;

        event OnGameTimeSlower GameTimeSlower;

        event OnSendEvalClicked SendEvalClicked;

        void FillSliders();

        /// <summary>
        ///  PanelTypes : determine which panel to open
        /// </summary>
        void ShowWindow(PanelTypes panelType, UIElement element = null);

        /// <summary>
        ///  PanelTypes : to determine which panel to close
        /// </summary>
        void CloseWindow(PanelTypes panelType, UIElement element = null);

        /// <summary>
        /// Closes all the windows
        /// </summary>
        void CloseAllWindows(bool resume);

        /// <summary>
        /// A call like CloseAllWindows(true) binds to the bool overload. This overload takes a
        /// RuleSet and passes true for resume when it is omitted.
        /// </summary>
        void CloseAllWindows(RuleSet rule, bool resume = true);

        bool IsWindowOpen(PanelTypes panelType, UIElement element = null);

        void SetButton(PanelTypes buttonType, bool buttonEnable);

        /// <summary>
        /// percentage is a Func rather than a value, so the view can read a changing amount
        /// whenever it needs it; omitting it passes null. The created SpeechView is returned to the
        /// caller.
        /// </summary>
        SpeechView ShowSpeech(string speechText, Func<float> percentage = null);

        void ShowLecture(ExecutableAction teacherLectureExec);

        void ShowTutorialText(TutorialRect rect, string tutText, bool showOk, string title);

        void ShowTutorialArrow(string highlightedButtonName);

        void CompleteTutorial();
        void CompleteLecture(EndGameReport report);

        void OnActionStarted(ActionStartedArgs ev);
        void OnActionCompleted(ActionCompletedArgs ev);

        void Update(float time, TeacherAvatar teacherAvatar);

        // Show a mission
        void ShowMission(MissionMediator missionMediator, bool showSpeech);

        // Completes a mission
        void CompleteMission(MissionMediator missionMediator, bool showSpeech);

        /// <summary>
        /// Takes a function instead of a list, so the current missions can be fetched again later.
        /// Each entry pairs a string with an int using the library's own Tuple type, not
        /// System.Tuple.
        /// </summary>
        void SetMissionsList(Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> getMissionsList);

        // Show a student panel controller
        void ShowStudent(StudentAvatar student, List<ActionButton> actions, PanelTypes panelType);

        // Show a student panel with log
        void ShowStudentLog(StudentAvatar student);

        /// <summary>
        /// Sets StudentBar so it will follow StudentAvatar in the screen
        /// </summary>
        void SetStudentBar(StudentAvatar student);

        // Fill meters on student panel
        void StudentParamsUpdated(MindSnapshot prms, Student student);

        // Show student tooltip when neccessary
        void ShowStudentTooltip(bool b, StudentAvatar avatar = null);

        // Fill activity panel buttons
        void SetActivities(List<ActionButton> buttons);

        void SetActivityButtonActive(string buttonTypeName, bool isActive);

        /// <summary>
        /// Registers the Action behind the play-pause button; the tutorial free-roam, tutorial
        /// begin and quit setters take an Action the same way.
        /// </summary>
        void SetPlayPauseButton(Action action);

        // Fill plug panel buttons
        void SetPlugs(List<ActionButton> buttons);

        void SetBag(List<ActionButton> getBagButtons);

        void SetClassParameters(TeacherParams tParams);

        void SetTutorialFreeRoamAction(Action action);

        void SetTutorialBeginAction(Action action);

        void BlackScreenFlash(float duration);

        event OnChatSend OnChatSend;
        void SetGameInfo(ApplicationConfig appConfig, UnityGameState unityGameState, int scenarioId);
        void SetQuitGameAction(Action action);
        void ResumeGame();
        void PauseGame();
        UnityGameState GetGameState();
        void InitializeDealingFeedback(int dealingStarCount);
        bool OnPressedEnter();
        void ChatReceived(string msg, Color color, MessageType type);
        void ChatNotificationSettingChanged(bool disableNotifications);
        void ShowConnectionLost();
        void OnPlayerConnected(string playerName);
        void OnPlayerDisconnected(string playerName);
        void OnStartButtonDisabled();
        /// <summary>
        /// Whatever Serialize writes to the stream, Deserialize must read back in the same order
        /// and types.
        /// </summary>
        void Deserialize(PhotonStream stream);
        void Serialize(PhotonStream stream);

        void ClearWaitTeacherPanel();

        /// <summary>
        /// Takes a function, so the lecture record is not built at the time of this call.
        /// </summary>
        void ShowTeacherLog(Func<LectureRecord> lectureRecord);
        /// <summary>
        /// IFlowManager exposes OnActionRegistered and OnActionRemoved with FlowEntry arguments,
        /// which a timeline can follow.
        /// </summary>
        void SetTimeline(IFlowManager flowManager);

        void OnGameSpeedChanged(float timeScale);
        void TogglePanelButtons(PanelTypes panelType, bool b, List<string> buttonExecs);
        GameObject GetTabletGo();
        void ToggleTopRightPanel(bool enable);
        void DisableWaitSpecsPanel();
        void SetSpecStarCount(string specName, int starCount);
        void Animate(PanelTypes panelType, UIElement element, bool kill);
        /// <summary>
        /// Counterpart of CloseAllWindows(RuleSet, bool), with resume also defaulting to true.
        /// </summary>
        void ShowAllWindows(RuleSet rule, bool resume = true);
    }
}
