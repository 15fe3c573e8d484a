/*
 * Runs a lecture session. The constructor takes the avatars and lecture record from the shared
 * game state, builds the navigator and a FlowManager, and wires the interface's buttons, chat and
 * panel callbacks to closures that mostly create actions and pass them to Register. An action
 * reaches FireAction either at once (no trigger set and a passing precheck) or later, when the
 * flow manager requests it. FireAction binds handlers that forward each action's start, tick,
 * suspend, resume and completion to this class's events, the interface and the lecture record.
 * Missions start and finish on flow manager requests. OnLectureEnd closes open records, builds the
 * end report and may send level progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.Session;
using Assets.Scripts.UI;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using TeacherLecture = ScenarioManagerLibrary.LectureFlowNamespace.TeacherLecture;

namespace Assets.Scripts.Managers
{        
    public class EventManager : IEventManager
    {
        private readonly UnityGameState _state;
        private readonly IInterfaceManager _interfaceManager;

        private readonly TeacherAvatar _teacherAvatar;
        private readonly Dictionary<int, NpcAvatar> _npcAvatars;
        private readonly List<Avatar> _avatarsList;
        private readonly AmbientAvatar _ambientAvatar;
        private readonly IActionFactory _actionFactory;

        private readonly LectureRecord _lectureRecord;

        private readonly IFlowManager _flowManager;

        private const String ScenarioInfosPath = "/scenarioInfos.xml";
        private const String ScoreInfoPath = "scoreInfos.xml";

        /// <summary>
        /// Set by InitNavigation, which the constructor calls; calling InitNavigation again
        /// replaces it with a navigator over the new waypoints.
        /// </summary>
        private INavigator _navigator;

        //Events
        public event OnActionStarted OnStarted;

        public event OnActionCompleted OnCompleted;

        public event OnActionTick OnTick;

        public event OnActionSuspended OnSuspended;

        public event OnActionResumed OnResumed;

        public event MissionStartedHandler MissionStarted;

        public event MissionFinishedHandler MissionFinished;

        public event OnQuitGameHandler QuitGame;

        public event OnClassroomStateChanged OnClassRoomStateChanged;

        public event OnBlackBoardClosed OnBlackBoardClosed;

        public event OnSmartBoardClosed OnSmartBoardClosed;

        public event OnShowLecture OnShowLecture;

        public event OnClassParamsUpdated ClassParamsUpdated;

        public event OnBlackScreenFlashHandler OnBlackScreenFlash;

        /// <summary>
        /// Set only by OnLectureEnd and never cleared; once true, SetClassParameters drops every
        /// further update, so the shown class parameters keep their end-of-lecture values.
        /// </summary>
        private bool _isLectureDone;

        public bool CanInteract { get; set; }

        public EventManager()
        {
            _interfaceManager = KarmaManagers.InterfaceManager;
            _actionFactory = KarmaManagers.ActionFactory;

            _state = InterLevelData.UnityGameState;

            _npcAvatars = _state.NpcAvatars;
            // A one-time snapshot of the NPC avatars; activity buttons pass it to the action
            // factory as the target list.
            _avatarsList = _npcAvatars.Values.Cast<Avatar>().ToList();

            _teacherAvatar = _state.TeacherAvatar;
            _ambientAvatar = _state.AmbientAvatar;
            _lectureRecord = _state.LectureRecord;

            InitNavigation(KarmaManagers.ClassroomObjectsManager.UpdateWaypoints());

            // The same FlowManager instance is also published on KarmaManagers so other code can
            // reach it. Its request events are subscribed here, before LoadFlow runs below, so
            // they already have handlers when the loaded flow raises them.
            _flowManager = KarmaManagers.FlowManager = new FlowManager(_teacherAvatar, _npcAvatars, _ambientAvatar);
            _flowManager.OnActionFireRequest += FireAction;
            _flowManager.OnMissionFireRequest += StartMission;
            _flowManager.OnActionRegisterRequest += Register;
            _flowManager.OnMissionComplete += CompleteMission;
            _flowManager.OnActionRemoved += OnActionRemoved;

            _interfaceManager.SetActivities(GetActivityButtons(_state));
            _interfaceManager.SetPlayPauseButton(GetPlayPauseAction());
            _interfaceManager.SetBag(GetBagButtons());
            _interfaceManager.SetMissionsList(GetMissionsList());
            _interfaceManager.ShowTeacherLog(GetLectureRecord());
            _interfaceManager.SetQuitGameAction(QuitGameAction());
            _interfaceManager.SetPlugs(GetPlugButtons());
            _interfaceManager.SetTutorialFreeRoamAction(TutorialFreeRoamAction());
            _interfaceManager.SetTutorialBeginAction(TutorialBeginAction());

            // The message type from the interface is ignored; every outgoing message is relayed as
            // MessageType.Chat.
            _interfaceManager.OnChatSend += (msg, type) =>
            {
                KarmaManagers.ChatRelay.SendChat(msg, false, MessageType.Chat);
            };
            KarmaManagers.ChatRelay.OnChatReceived += OnChatReceived;
            _interfaceManager.SetTimeline(_flowManager);
            
            _flowManager.LoadFlow(_state.SaveData, _state.Scenario.Flow, KarmaManagers.ClassroomObjectsManager);

            // Only BlackBoard and SmartBoard closures are forwarded as events; closing any other
            // panel does nothing here.
            _interfaceManager.PanelClosed += s =>
            {
                if (s == PanelTypes.BlackBoard)
                    if (OnBlackBoardClosed != null) OnBlackBoardClosed();
                if (s == PanelTypes.SmartBoard)
                    if (OnSmartBoardClosed != null) OnSmartBoardClosed();
            };

            // Goes through Register with no trigger set, so the idle action fires at once if its
            // precheck passes (or its factory sequence is registered instead).
            Register(null, _actionFactory.CreateAction(typeof(TeacherIdle), _teacherAvatar));
        }

        /// <summary>
        /// Gives the interface a getter over the same LectureRecord instance that Update and the
        /// action handlers keep changing.
        /// </summary>
        private Func<LectureRecord> GetLectureRecord()
        {
            return () => _lectureRecord;
        }

        /// <summary>
        /// Steps the flow manager first, then lets the lecture record sample the teacher and a
        /// fresh list of NPC avatars.
        /// </summary>
        public void Update()
        {
            _flowManager.Update(_teacherAvatar);
            _lectureRecord.Update(_teacherAvatar, _npcAvatars.Values.ToList());
        }

        #region Navigation

        public void InitNavigation(List<Transform> wps)
        {
            _navigator = new Navigator(wps);
        }

        public List<Vector3> GetPath(Vector3 origin, Vector3 target)
        {
            return _navigator.GetPath(origin, target);
        }

        /// <summary>
        /// Does nothing during session playback. The factory may expand ac into a sequence; unless
        /// ignoreSequence is set, each element is registered recursively. The first element gets
        /// the caller's trigger set, and each later one gets a new set that waits for the previous
        /// element's State to be Success. Elements with the same runtime type as ac are passed
        /// ignoreSequence = true, which stops them from expanding again. For example, ac = Talk
        /// with sequence [Walk, Talk]: Walk is registered with mediatorSet and may expand further,
        /// and Talk is registered directly, gated on Walk succeeding.
        /// </summary>
        public void Register(TriggerMediatorSet mediatorSet, ExecutableAction ac, bool ignoreSequence = false)
        {
            if (SessionRecorder.InPlayback)
                return;

            var sequence = _actionFactory.GetSequence(ac, _teacherAvatar);
            if (sequence.Count > 0 && !ignoreSequence)
            {
                for (var i = 0; i < sequence.Count; i++)
                {
                    var directAdd = sequence[i].GetType() == ac.GetType();
                    if (i == 0)
                        Register(mediatorSet, sequence[i], directAdd);
                    else
                    {
                        // Declared inside the loop, so each trigger lambda captures its own
                        // preceding element rather than a shared loop variable.
                        var nextAction = sequence[i - 1];
                        var nextSet = new TriggerMediatorSet(Guid.Empty,
                            new List<TriggerMediator>
                            {
                                new ActionTriggerMediator {Check = () => nextAction.State == ActionState.Success}
                            });
                        Register(nextSet, sequence[i], directAdd);
                    }
                }
            }
            else
            {
                // With no trigger set, the action fires now only if Precheck passes and is
                // otherwise dropped. With a set, the flow manager holds it and later calls back
                // into FireAction through OnActionFireRequest.
                if (mediatorSet == null)
                {
                    if (ac.Precheck(_teacherAvatar))
                        FireAction(ac);
                    else
                    {
                        return;
                    }
                }
                else
                    _flowManager.RegisterAction(mediatorSet, ac);
            }
        }

        public void FireAction(ExecutableAction action)
        {
            // Bind and Fire the Action.
            action.OnStarted += ActionStarted;
            action.OnCompleted += ActionCompleted;
            action.OnTick += ActionOnTick;
            action.OnSuspended += ActionSuspended;
            action.OnResumed += ActionResumed;
            // The handlers are bound before Fire, so any event Fire raises straight away is
            // already handled; ActionCompleted removes them again.
            action.Fire();

            // In playback the action still fires but is not recorded again. Game speed changes are
            // recorded as a game-state snapshot instead of an executable.
            if (SessionRecorder.InPlayback)
                return;
            var gameSpeedExec = action as GameSpeedChangeExecutable;
            if (gameSpeedExec != null)
            {
                SessionRecorder.RecordGameState("Game speed changed");
                return;
            }
            
            // The record is made from the base action's type name, the actor's name, and the
            // target's name or empty. The last field is "All" when Targets is non-null and empty
            // otherwise.
            SessionRecorder.RecordExecutable(action.Action.GetType().ToString(), action.Actor.name, action.Target != null ? action.Target.name : string.Empty, action.Targets != null ? "All" : string.Empty);
        }
        #endregion

        /// <summary>
        /// Marks the lecture done, closes the student tooltip and appends the teacher's final
        /// averages as a Vector3 of concentration, enjoyment and knowledge. It also closes every
        /// action record still open, then chooses between the scored path and the tutorial path.
        /// </summary>
        public EndGameReport OnLectureEnd()
        {
            UnityEngine.Debug.Log("OnLectureEnd() called from Event Manager.cs");
            _isLectureDone = true;
            _interfaceManager.CloseWindow(PanelTypes.StudentTooltip);
            var p = _teacherAvatar.Teacher.TeacherParams;
            _lectureRecord.TeacherSnapshots.Add(new Vector3((float)p.ConcentrationAvg, (float)p.EnjoymentAvg, (float)p.KnowledgeAvg));
            _lectureRecord.ActionRecords.ForEach(rec =>
            {
                // -1 is the marker ActionStarted writes for an action that has not finished yet.
                if (rec.FinishTime == -1)
                    rec.FinishTime = (int)KarmaTime.Time;
            });

            var endGameReport = new EndGameReport();
            endGameReport.LectureResult = _lectureRecord.Result;
            // When scoring is on, the report is rebuilt with the result, the teacher params and
            // the scenario name, then shown, and its score is used for progress. With scoring off,
            // the tutorial path scores 25 per completed part: for example, 3 parts give 75, which
            // becomes the record's score and the value sent to UnlockNewLevel. The returned report
            // then carries only LectureResult.
            if (!_state.Scenario.ScoreDisabled)
            {
                endGameReport = new EndGameReport(_lectureRecord.Result, _teacherAvatar.Teacher.TeacherParams,
                    _state.Scenario.ReadableName);
                _interfaceManager.CompleteLecture(endGameReport);
                UnlockNewLevel(endGameReport.LectureResult.Score);
                return endGameReport;
            }
            else
            {
                _interfaceManager.CompleteTutorial();
                var percentage = _interfaceManager.CompletedTutorialPartCount * 25;
                UnlockNewLevel(percentage);
                _lectureRecord.Score = percentage;
                return endGameReport;
            }
        }

        private void WriteScoretoFile(Scenario Scenario, float score)
        {
            string path = Application.persistentDataPath + ScenarioInfosPath;
            ScenarioInfos scenarioInfos = null;

            scenarioInfos = GetScenarioInfos(path);

            var m_scenarioInfo = scenarioInfos.ScenarioInfoList.Find(x => x.ScenarioId.ToString().Equals((Scenario.Name).ToString()));

            if (m_scenarioInfo != null &&  score > m_scenarioInfo.Score)
            {
                m_scenarioInfo.Score = score;
                if (m_scenarioInfo != null)
                    using (StreamWriter writer = new StreamWriter(path))
                    {
                        var ser = new XmlSerializer(typeof(ScenarioInfos));
                        ser.Serialize(writer, scenarioInfos);
                    }
            }
        }

        /// <summary>
        /// Opens the file read-only and deserializes it. FileMode.Open throws if the file is
        /// missing, and the as cast yields null if the root is not ScenarioInfos.
        /// </summary>
        private static ScenarioInfos GetScenarioInfos(string path)
        {
            ScenarioInfos scenarioInfos;

            using (var strm = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var ser = new XmlSerializer(typeof(ScenarioInfos));
                var temp = ser.Deserialize(strm) as ScenarioInfos;
                scenarioInfos = temp;
            }
            return scenarioInfos;
        }

        /// <summary>
        /// Reads scenarioInfos.xml from the streaming-assets Scenarios folder named after the
        /// current language enum. In the Tutorial tier an entry is matched by Level; otherwise it
        /// is matched by ScenarioId, both compared as strings with the editor game state's scenario
        /// name. Progress is sent only when an entry matches and the new score is strictly higher
        /// than the score KarmaUtils.GetScore reports for it.
        /// </summary>
        private void UnlockNewLevel(int score)
        {
            var currentLanguageType = Localizer.Instance.CurrentLanguage;
            var currentLanguageName = Enum.GetName(typeof(LanguageType), currentLanguageType);
            var mobileScenarioPath = MobileStreamingAssets.Path +"/Scenarios/"+ currentLanguageName + ScenarioInfosPath;
            var scenarioInfos = GetScenarioInfos(mobileScenarioPath);

            ScenarioInfo m_scenarioInfo = null;

            if (InterLevelData.GameTier == "Tutorial")
            {
                m_scenarioInfo = scenarioInfos.ScenarioInfoList.Find(x => x.Level.ToString() == InterLevelData.EditorGameState.Scenario.Name);
            }
            else
            {
                m_scenarioInfo = scenarioInfos.ScenarioInfoList.Find(x => x.ScenarioId.ToString() == InterLevelData.EditorGameState.Scenario.Name);

            }
            if (m_scenarioInfo != null && score > KarmaUtils.GetScore(m_scenarioInfo))
            {
                var levelInfo = new LevelInfo
                {
                    Level = m_scenarioInfo.Level,
                    ApplicationUserId = InterLevelData.AppConfig.UserInfo.Id,
                    Score = score
                };
                ApiManager.SendProgress(levelInfo);
            }
        }

        public SaveData GetSaveState(int time)
        {
            return _flowManager.GetSaveState(time);
        }

        /// <summary>
        /// Only TeacherShowImageOnBoard closes a window here (the smart board); all other board
        /// actions are ignored.
        /// </summary>
        public void OnBoardEvent(FireEventArgs args)
        {
            if (args.Action is TeacherShowImageOnBoard)
                _interfaceManager.CloseWindow(PanelTypes.SmartBoard);
        }

        public void AddLecture(ExecutableAction execAction)
        {
            _flowManager.AddLecture(execAction);
        }
        /// <summary>
        /// Removing any flow entry clears the tutorial arrow by passing an empty target.
        /// </summary>
        private void OnActionRemoved(FlowEntry entry)
        {
            _interfaceManager.ShowTutorialArrow(string.Empty);
        }

        public void ShowStudent(StudentAvatar avatar, List<ActionButton> actions, PanelTypes panelType)
        {
            _interfaceManager.ShowStudent(avatar, actions, panelType);
        }

        public void SetClassParameters(TeacherParams tParams)
        {
            if (_isLectureDone)
                return;

            // Subscribers hear the new parameters before the interface shows them.
            if (ClassParamsUpdated != null)
                ClassParamsUpdated(tParams);
            _interfaceManager.SetClassParameters(tParams);
        }

        public void ClassroomChangeState(ClassroomChangeParams changeParams)
        {
            if (OnClassRoomStateChanged != null)
                OnClassRoomStateChanged(changeParams);
        }

        public void StudentParamsUpdated(MindSnapshot prms, Student student)
        {
            _interfaceManager.StudentParamsUpdated(prms, student);
        }

        public void ShowLecture(TeacherExecutableAction teacherExec)
        {
            // Subscribers are notified before the interface shows the lecture.
            if (OnShowLecture != null)
                OnShowLecture(teacherExec);
            _interfaceManager.ShowLecture(teacherExec);
        }

        public void SetLectureEnd(LectureResult result, TeacherParams teacherParams, string scenarioName)
        {
        }

        public void OnChatReceived(string msg, Color color, MessageType type)
        {
            _interfaceManager.ChatReceived(msg, color, type);
        }

        public void BlackScreenFlash(float duration)
        {
            // Unlike ShowLecture, the interface reacts first and subscribers second.
            _interfaceManager.BlackScreenFlash(duration);
            if (OnBlackScreenFlash != null)
                OnBlackScreenFlash(duration);
        }

        #region FrontEnd Events (_interfaceManager)
        /// <summary>
        /// Both tutorial closures register their action with no trigger set, so it fires at once if
        /// its precheck passes.
        /// </summary>
        private Action TutorialBeginAction()
        {
            return () =>
            {
                Register(null, _actionFactory.CreateAction(typeof(TutorialBegin), _teacherAvatar));
            };
        }
        private Action TutorialFreeRoamAction()
        {
            return () =>
            {
                Register(null, _actionFactory.CreateAction(typeof(TutorialFreeRoam), _teacherAvatar));
            };
        }
        #endregion

        #region EventHandlers

        private void ActionOnTick(ActionTickArgs ev)
        {
            if (OnTick != null)
                OnTick(ev);
        }

        /// <summary>
        /// The order is: the actor hears of the action, the action's own Starting hook runs,
        /// subscribers are told, an open record (FinishTime -1) is added, and the interface is
        /// updated last.
        /// </summary>
        private void ActionStarted(ActionStartedArgs ev)
        {
            var startedAction = ev.ExecutableAction;
            startedAction.Actor.ActionStarted(startedAction);
            startedAction.Starting();

            if (OnStarted != null)
                OnStarted(ev);

            _lectureRecord.ActionRecords.Add(new ActionRecord
            {
                StartTime = (int)KarmaTime.Time,
                FinishTime = -1,
                ExecutableAction = startedAction
            });

            _interfaceManager.OnActionStarted(ev);
        }

        /// <summary>
        /// Runs the action's Completing hook and notifies subscribers, then unbinds all five
        /// handlers. Without the unbinding, a later FireAction on the same object would attach them
        /// a second time. After that it tells the actor, the flow manager and the interface,
        /// handles failure, and closes the action's record.
        /// </summary>
        private void ActionCompleted(ActionCompletedArgs ev)
        {
            var finishedAction = ev.ExecutableAction;
            finishedAction.Completing();

            if (OnCompleted != null)
                OnCompleted(ev);

            //Unbind events
            finishedAction.OnStarted -= ActionStarted;
            finishedAction.OnCompleted -= ActionCompleted;
            finishedAction.OnTick -= ActionOnTick;
            finishedAction.OnSuspended -= ActionSuspended;
            finishedAction.OnResumed -= ActionResumed;
            finishedAction.Actor.ActionFinished(finishedAction);

            _flowManager.OnActionCompleted(ev);
            _interfaceManager.OnActionCompleted(ev);

            // A failed action's own fallback is preferred; otherwise the parent's fallback is
            // used. Only one parent level is checked, and the fallback fires at once if its
            // precheck passes.
            if (finishedAction.State == ActionState.Failed)
            {
                if (finishedAction.FallbackExecutableAction != null)
                    Register(null, finishedAction.FallbackExecutableAction);
                else if (finishedAction.ParentExecutableAction != null && finishedAction.ParentExecutableAction.FallbackExecutableAction != null)
                    Register(null, finishedAction.ParentExecutableAction.FallbackExecutableAction);
            }

            // Matched by reference, so this closes the exact record ActionStarted created. Suspend
            // and resume match by Action.Id instead, and take the first record whose executable
            // shares that base action.
            var rec = _lectureRecord.ActionRecords.FirstOrDefault(x => x.ExecutableAction == finishedAction);
            if (rec != null)
                rec.FinishTime = (int)KarmaTime.Time;
            else
                Debug.LogError(string.Concat("ActionFinished Error : Couldn't find record with baseAction ID : " + finishedAction.Action.Id));
        }

        private void ActionSuspended(ActionSuspendedArgs ev)
        {
            var suspendedAction = ev.ExecutableAction;
            if (OnSuspended != null)
                OnSuspended(ev);

            suspendedAction.Suspending();

            // A suspension is stored as (time, true) and a resume at 482 as (time, false), giving
            // one ordered list of pause intervals per record.
            var rec = _lectureRecord.ActionRecords.FirstOrDefault(x => x.ExecutableAction.Action.Id == suspendedAction.Action.Id);
            if (rec != null)
                rec.SuspendTimes.Add(new ScenarioManagerLibrary.CommonNamespace.Tuple<float, bool>(KarmaTime.Time, true));
            else
                Debug.LogError(string.Concat("ActionSuspended Error : Couldn't find record with baseAction ID : " + suspendedAction.Action.Id));
        }

        private void ActionResumed(ActionResumedArgs ev)
        {
            var resumedAction = ev.ExecutableAction;
            if (OnResumed != null)
                OnResumed(ev);

            resumedAction.Resuming();

            var rec = _lectureRecord.ActionRecords.FirstOrDefault(x => x.ExecutableAction.Action.Id == resumedAction.Action.Id);
            if (rec != null)
                rec.SuspendTimes.Add(new ScenarioManagerLibrary.CommonNamespace.Tuple<float, bool>(KarmaTime.Time, false));
            else
                Debug.LogError(string.Concat("ActionResumed Error : Couldn't find record with baseAction : " + resumedAction.Action.Id));
        }

        #endregion

        private void OnMissionStarted(MissionStartedArgs e)
        {
            if (MissionStarted != null)
                MissionStarted(this, e);
        }

        private void OnMissionFinished(MissionFinishedArgs e)
        {
            if (MissionFinished != null)
                MissionFinished(this, e);
        }

        /// <summary>
        /// Fires the mediator with the NPC dictionary, raises MissionStarted, shows the mission,
        /// then starts its recording before adding it to the lecture record.
        /// </summary>
        private void StartMission(MissionMediator aMediator)
        {
            aMediator.Fire(_npcAvatars);
            OnMissionStarted(new MissionStartedArgs(aMediator));
            _interfaceManager.ShowMission(aMediator, aMediator.Mission.SpeechStartPoint);
            aMediator.StartRecord();
            _lectureRecord.AddRecord(aMediator);
        }

        private void ContinueMission(MissionMediator aMediator)
        {
            _interfaceManager.ShowMission(aMediator, aMediator.Mission.SpeechStartPoint);
        }

        private void CompleteMission(Stack<MissionMediator> missionsMediators)
        {
            var nextMission = CompleteMissionAux(missionsMediators);
            if (nextMission != null)
            {
                Debug.Log("mission completed, initating next : " + nextMission.Mission.MissionText);
                ContinueMission(nextMission);
            }
            else
            {
                Debug.Log("mission completed, stack is empty");
            }
        }
        /// <summary>
        /// Pops the current mission, which throws if the stack is empty. It raises MissionFinished
        /// with that mission's state, tells the interface, and finalizes its record. If the next
        /// mediator's CheckProgress already passes, the method recurses to complete it too. It
        /// returns the first mission not yet done, or null once the stack is empty. For example,
        /// with A on top, then B, then C: A is completed; B already passes, so it is completed as
        /// well; C does not pass, so C is returned.
        /// </summary>
        private MissionMediator CompleteMissionAux(Stack<MissionMediator> missionsMediators)
        {
            //Complete current mission
            var current = missionsMediators.Pop();
            OnMissionFinished(new MissionFinishedArgs(current, current.MissionState));
            _interfaceManager.CompleteMission(current, !current.Mission.SpeechStartPoint);
            current.FinalizeRecord();

            if (missionsMediators.Count > 0)
            {
                MissionMediator next = missionsMediators.Peek();
                //Check if the next mediator is done
                if (next.CheckProgress(_teacherAvatar, _state))
                    return CompleteMissionAux(missionsMediators);
                return next;
            }
            return null;
        }

        /// <summary>
        /// For each available lesson type, the first rewarding-settings action with exactly that
        /// runtime type is used. First throws if no action has that type.
        /// </summary>
        private List<ActionButton> GetActivityButtons(UnityGameState state)
        {
            var buttons = new List<ActionButton>();
            foreach (var lessonType in state.Scenario.LecturePlan.AvailableLessons)
            {
                var lessonAction =
                    state.Scenario.RewardingSettings.Actions.First(x => x.GetType() == lessonType);
                var b = CreateActionButton(lessonAction);
                buttons.Add(b);
            }
            return buttons;
        }

        private List<ActionButton> GetPlugButtons()
        {
            var buttons = new List<ActionButton>();
            return buttons;
        }

        /// <summary>
        /// Each button toggles an item: pressing it unequips the item if it is held and equips it
        /// otherwise. Its check is true while that item is not equipped.
        /// </summary>
        private List<ActionButton> GetBagButtons()
        {
            var buttons = new List<ActionButton>();

            Action chargerAction = () =>
            {
                if (_teacherAvatar.EquippedItem is Charger)
                    _teacherAvatar.Unequip();
                else
                    _teacherAvatar.Equip<Charger>();
            };

            var chargerButton = new ActionButton(null, "charger", () => !(_teacherAvatar.EquippedItem is Charger), chargerAction);

            buttons.Add(chargerButton);

            Action feedAction = () =>
            {
                if (_teacherAvatar.EquippedItem is ActivityPaper)
                    _teacherAvatar.Unequip();
                else
                    _teacherAvatar.Equip<ActivityPaper>();
            };

            var feedButton = new ActionButton(null, "papers", () => !(_teacherAvatar.EquippedItem is ActivityPaper), feedAction);

            buttons.Add(feedButton);

            return buttons;
        }

        /// <summary>
        /// Returns a closure, so the list is rebuilt from the current mission records on every
        /// call. It holds each non-Inactive mission's text and its state as an int.
        /// </summary>
        private Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> GetMissionsList()
        {
            Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> a =
                () =>
                {
                    var startedMissions =
                        _lectureRecord.MissionRecords.Where(x => x.MissionState != MissionState.Inactive).ToList();
                    return startedMissions.Select(mission => new ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>(mission.Mission.MissionText,
                        (int)mission.MissionState)).ToList();
                };
            return a;
        }

        private Action QuitGameAction()
        {
            return () =>
            {
                // The teacher unequips before QuitGame is raised.
                _teacherAvatar.Unequip();
                QuitGame();
            };
        }

        /// <summary>
        /// Pause and resume go through Register like any other action, so they are fired and
        /// recorded the same way.
        /// </summary>
        private Action GetPlayPauseAction()
        {
            return () =>
            {
                if (KarmaTime.IsPaused)
                    Register(null, _actionFactory.CreateAction(typeof(ResumeGame), _teacherAvatar));
                else
                    Register(null, _actionFactory.CreateAction(typeof(PauseGame), _teacherAvatar));
            };
        }

        private Action GoToStatPageAction()
        {
            return () =>
            {
                Application.OpenURL("http://www.classgame.example/Stats/Game/" + _state.GameId);
            };
        }

        /// <summary>
        /// The action must be a TeacherLecture, or the icon cast throws. The button is always
        /// enabled. Selecting it builds an executable targeting the NPC snapshot, queues it on the
        /// flow as a lecture, and closes the Activity panel.
        /// </summary>
        private ActionButton CreateActionButton(BaseAction action)
        {
            var activity = new ActionButton
            {
                Action = action,
                Name = KarmaUtils.GetExecutableType(action).Name,
                Icon = KarmaUtils.GetTimelineIcon((TeacherLecture)action),
                Check = () => true,
                OnSelected = () =>
                {
                    var execAction = _actionFactory.CreateAction(action, _teacherAvatar, null, _avatarsList);

                    _flowManager.AddLecture(execAction);
                    _interfaceManager.CloseWindow(PanelTypes.Activity);
                }
            };
            return activity;
        }
    }
}
