using Assets.Scripts.Actions;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public delegate void OnClassParamsUpdated(TeacherParams tParams);

    public delegate void OnClassroomStateChanged(ClassroomChangeParams changeParams);

    public delegate void MissionStartedHandler(object sender, MissionStartedArgs e);

    public delegate void MissionFinishedHandler(object sender, MissionFinishedArgs e);

    public delegate void OnSmartBoardClosed();

    public delegate void OnBlackBoardClosed();

    public delegate void OnShowLecture(ExecutableAction exec);

    public delegate void OnQuitGameHandler();

    public delegate void OnBlackScreenFlashHandler(float duration);

    /// <summary>
    /// Hub that registers actions, raises their lifecycle and mission events, and answers
    /// navigation queries through GetPath.
    /// </summary>
    public interface IEventManager
    {
        /// <summary>
        /// Registers an action in the manager
        /// </summary>
        /// <param name="ac"></param>
        void Register(TriggerMediatorSet trig, ExecutableAction ac, bool ignorePrereqs = false);

        /// <summary>
        /// Processes the actions and talks with the flowmanager
        /// </summary>
        void Update();

        /// <summary>
        /// Get a snapshot of current state
        /// </summary>
        /// <param name="time">Time at elapsed</param>
        /// <returns></returns>
        SaveData GetSaveState(int time);

        void OnBoardEvent(FireEventArgs args);

        //// EVENTS ////

        event OnClassParamsUpdated ClassParamsUpdated;

        /// <summary>
        /// Mission events use the (object sender, args) pattern; the action events below take a
        /// single args object.
        /// </summary>
        event MissionStartedHandler MissionStarted;
        event MissionFinishedHandler MissionFinished;

        event OnActionStarted OnStarted;
        event OnActionCompleted OnCompleted;
        event OnActionTick OnTick;
        event OnActionSuspended OnSuspended;
        event OnActionResumed OnResumed;
        event OnQuitGameHandler QuitGame;


        /// <summary>
        /// Returns an EndGameReport, the type ISnapshotManager.OnLectureEnd and
        /// IInterfaceManager.CompleteLecture take.
        /// </summary>
        EndGameReport OnLectureEnd();
        /// <summary>
        /// Supplies the waypoints that GetPath builds paths over.
        /// </summary>
        void InitNavigation(List<Transform> wps);

        /// <summary>
        /// Get path from origin to target waypoints, uses default delta
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        List<Vector3> GetPath(Vector3 origin, Vector3 target);

        event OnClassroomStateChanged OnClassRoomStateChanged;
        event OnSmartBoardClosed OnSmartBoardClosed;
        event OnBlackBoardClosed OnBlackBoardClosed;
        event OnShowLecture OnShowLecture;

        // Teacher avatar unique data with a class
        void SetClassParameters(TeacherParams teacher);

        /// <summary>
        /// Takes the same ClassroomChangeParams that OnClassRoomStateChanged handlers receive.
        /// </summary>
        void ClassroomChangeState(ClassroomChangeParams changeParams);

        /// <summary>
        /// Inform EventManager about student params update
        /// </summary>
        /// <param name="prms"></param>
        /// <param name="student"></param>
        void StudentParamsUpdated(MindSnapshot prms, Student student);

        /// <summary>
        /// Writable, and named like IInputManager.CanInteract; the two are separate properties.
        /// </summary>
        bool CanInteract { get; set; }

        /// <summary>
        /// Same parameters as IInterfaceManager.ShowStudent; panelType picks which panel shows the
        /// student.
        /// </summary>
        void ShowStudent(StudentAvatar avatar, List<ActionButton> actions, PanelTypes panelType);

        void SetLectureEnd(LectureResult result, TeacherParams teacherParams, string scenarioName);

        /// <summary>
        /// Same signature as IInterfaceManager.ChatReceived; type is one of the MessageType
        /// categories.
        /// </summary>
        void OnChatReceived(string msg, Color color, MessageType type);

        void ShowLecture(TeacherExecutableAction teacherExec);

        /// <summary>
        /// duration is a float, the same value type OnBlackScreenFlashHandler carries.
        /// </summary>
        void BlackScreenFlash(float duration);
        event OnBlackScreenFlashHandler OnBlackScreenFlash;

        /// <summary>
        /// In Race of Dealings mission, dealt actions show when they are done. Call this method to show a dealt action which was completed
        /// </summary>
        /// <param name="execAction"></param>
        void AddLecture(ExecutableAction execAction);

        /// <summary>
        /// Execute an action instantly without dependency checking
        /// </summary>
        /// <param name="action"></param>
        void FireAction(ExecutableAction action);
    }
}
