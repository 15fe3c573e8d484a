/*
 * Connects a networked session to the local interface. The constructor wires chat both ways
 * between the interface manager and the chat relay. Actions passed to Register or FireAction go to
 * the world's network action registrar instead of running here. Lecture-end, student, lecture and
 * class-parameter updates are forwarded to the interface manager. Most of the other event-manager
 * members are empty or return null or an empty list. CanInteract decides whether the lecture end
 * shows a full report or only the score window.
 */
namespace Assets.Scripts.Managers
{
    #region Using Directives

    using System.Collections.Generic;
    using Actions;
    using Actions.Interfaces;
    using TabletApps;
    using UI;
    using UnityEngine;

    using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
    #endregion Using Directives

    public class NetworkEventManager : IEventManager
    {
        #region Fields

        private readonly IInterfaceManager _interfaceManager;

        #endregion

        #region Constructors
        public NetworkEventManager(IInterfaceManager im, IChatRelay cm, bool? canInteract)
        {
            this._interfaceManager = im;
            // For outgoing chat, only the message text is relayed: the type from the interface is
            // dropped, and every message goes out with false as the second argument and
            // MessageType.Chat.
            this._interfaceManager.OnChatSend += (msg, type) => cm.SendChat(msg, false, MessageType.Chat);
            cm.OnChatReceived += this.OnChatReceived;
            // A null canInteract leaves CanInteract at its default of false, so SetLectureEnd then
            // opens only the score window.
            if (canInteract != null) CanInteract = (bool)canInteract;



        }

        #endregion

        #region Method: ActionManager<ExecutableAction> Implementation

        public event OnClassParamsUpdated ClassParamsUpdated;
        public event MissionStartedHandler MissionStarted;

        public event MissionFinishedHandler MissionFinished;

        public event Actions.OnActionStarted OnStarted;

        public event Actions.OnActionCompleted OnCompleted;

        public event Actions.OnActionTick OnTick;

        public event Actions.OnActionSuspended OnSuspended;

        public event OnActionResumed OnResumed;

        public event OnQuitGameHandler QuitGame;
        public event OnBlackScreenFlashHandler OnBlackScreenFlash;

        public event OnClassroomStateChanged OnClassRoomStateChanged;
        public event OnSmartBoardClosed OnSmartBoardClosed;
        public event OnBlackBoardClosed OnBlackBoardClosed;
        public event OnShowLecture OnShowLecture;

        public void Register(TriggerMediatorSet trig, ExecutableAction ac, bool ignorePrereqs = false)
        {
            // The trigger set and ignorePrereqs are not used; the action is only registered. The
            // cast needs KarmaManagers.World to be a SpecWorld, otherwise it throws
            // InvalidCastException.
            var net = ((SpecWorld)KarmaManagers.World).NetworkActionRegistrar;
            net.RegisterAction(ac);
        }

        public void ShowStudent(StudentAvatar avatar, List<ActionButton> actions, PanelTypes panelType)
        {
           
            // The panelType argument is not passed on; the interface manager always receives
            // PanelTypes.StudentManager.
            this._interfaceManager.ShowStudent(avatar, actions, PanelTypes.StudentManager);
        }
        public void SetLectureEnd(LectureResult result, TeacherParams teacherParams, string scenarioName)
        {
            // An interacting player gets a report built from result and scenarioName. Otherwise
            // only the score panel is opened, with no report attached.
            if (this.CanInteract)
                this._interfaceManager.CompleteLecture(new EndGameReport { LectureResult = result, ScenarioName = scenarioName });
            else
                _interfaceManager.ShowWindow(PanelTypes.Score, null);

            // Runs after both branches, so the student tooltip and the top-right panel are hidden
            // whatever CanInteract is.
            this._interfaceManager.CloseWindow(PanelTypes.StudentTooltip, null);
            this._interfaceManager.ToggleTopRightPanel(false);
        }

        public void OnChatReceived(string msg, Color color, MessageType type)
        {
            this._interfaceManager.ChatReceived(msg, color, type);
        }

        public void BlackScreenFlash(float duration)
        {
        }

        public void OnBoardEvent(FireEventArgs args)
        {
        }


        public EndGameReport OnLectureEnd()
        {
            return null;
        }

        public void Update()
        {
        }

        public SaveData GetSaveState(int time)
        {
            return null;
        }

        public void InitNavigation(List<Transform> wps)
        {
        }

        public List<Vector3> GetPath(Vector3 origin, Vector3 target)
        {
            // Returns an empty list rather than null, so callers can iterate the path without a
            // null check.
            return new List<Vector3>();
        }

        public void SetClassParameters(TeacherParams teacher)
        {
            this._interfaceManager.SetClassParameters(teacher);
        }

        public void ClassroomChangeState(ClassroomChangeParams changeParams)
        {
        }

        public void StudentParamsUpdated(MindSnapshot prms, Student student)
        {
            this._interfaceManager.StudentParamsUpdated(prms, student);
        }

        public void ShowLecture(TeacherExecutableAction teacherExec)
        {
            this._interfaceManager.ShowLecture(teacherExec);
        }

        public void AddLecture(ExecutableAction execAction)
        {
        }

        public void FireAction(ExecutableAction action)
        {
            // Passes a null trigger set to Register, so firing an action only registers it with
            // the network registrar.
            Register(null, action);
        }

        #endregion

        #region Implementation of IWorld


        public bool CanInteract { get; set; }
        #endregion
    }
}
