/*
 * Drives the classroom simulation's student minds: it seeds each student's mind and reasoner,
 * feeds started, ticking and completed actions into student minds, and periodically adjusts the
 * class from the scenario's lecture plan. The constructor must find both a reasoner and reasoner
 * data in the scenario's AI settings; otherwise it returns before any student setup, event
 * subscription or stats coroutine. In tutorial scenarios students are still set up, but no events
 * are subscribed, no stats coroutine runs, and Update and FixedUpdate skip their mind changes. A
 * once-per-second coroutine publishes class averages to the teacher. FixedUpdate launches
 * misbehaviours for students whose CanMisbehav flag is set.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using Debug = UnityEngine.Debug;
using Random = System.Random;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Holds the world, factories, avatars and timing state shared by the event handlers, Update,
    /// FixedUpdate and the stats coroutine.
    /// </summary>
    public class AiManager : IAiManager
    {
        private readonly World _world;
        private readonly IActionFactory _actionFactory;
        private readonly IEventManager _eventManager;
        private readonly List<StudentAvatar> _studentAvatars;
        private readonly TeacherAvatar _teacherAvatar;
        private readonly Random _random;
        /// <summary>
        /// Candidate actions passed to each student's Decide call, taken from the scenario's
        /// rewarding settings and filtered to StudentAction entries.
        /// </summary>
        private readonly List<StudentAction> _allStudentActions;
        /// <summary>
        /// Taken from the scenario's ScoreDisabled flag; when true the handlers, Update's mind
        /// changes and FixedUpdate do nothing.
        /// </summary>
        private readonly bool _isTutorial;

        // Used for lesson counting
        private readonly HashSet<Type> _usedLectureActivities;
        /// <summary>
        /// Set when a TeacherLectureExecutable starts and cleared when that same executable
        /// completes; Update's lesson counting reads it.
        /// </summary>
        private TeacherLectureExecutable _currentLectureActivity;
        /// <summary>
        /// Next elapsed-time mark, as a whole number, for the short lesson-counting step; it moves
        /// forward by 6 after each step.
        /// </summary>
        private int next1MinCheckTime = 6;
        /// <summary>
        /// Next elapsed-time mark for the lecture-plan check; each check covers a window of 60
        /// units, so the first window is 60 to 120 and nothing is checked for 0 to 60.
        /// </summary>
        private int next10MinCheckTime = 60;

        /// <summary>Shared default data for the simple reasoner</summary>
        private static ScenarioManagerLibrary.AISettingsNamespace.Reasoner.SimpleReasonerData m_simpleReasonerDataSingleton;
        /// <summary>
        /// Created on first access and then reused, so every AiManager and every student
        /// initialized through it share one data instance.
        /// </summary>
        public static ScenarioManagerLibrary.AISettingsNamespace.Reasoner.SimpleReasonerData SimpleReasonerData
        {
            get
            {
                if (m_simpleReasonerDataSingleton == null)
                {
                    m_simpleReasonerDataSingleton = new ScenarioManagerLibrary.AISettingsNamespace.Reasoner.SimpleReasonerData();
                }
                return m_simpleReasonerDataSingleton;
            }
        }

        /// <summary>
        /// Reads the game state, avatars and managers from InterLevelData and KarmaManagers; these
        /// must already be populated when an AiManager is built.
        /// </summary>
        public AiManager()
        {
            var state = InterLevelData.UnityGameState;
            var scenario = state.Scenario;
            var npcs = state.NpcAvatars;
            var teacher = state.TeacherAvatar;

            _world = (World)KarmaManagers.World;
            _actionFactory = KarmaManagers.ActionFactory;
            _eventManager = KarmaManagers.EventManager;
            _studentAvatars = npcs.Values.OfType<StudentAvatar>().ToList();
            _teacherAvatar = teacher;
            _random = new Random();
            _usedLectureActivities = new HashSet<Type>();
            // Read before the reasoner checks, so a tutorial flag is known even when the
            // constructor returns early.
            _isTutorial = state.Scenario.ScoreDisabled;

            _allStudentActions = scenario.RewardingSettings.Actions.OfType<StudentAction>().ToList();

            // Init students
            if (InterLevelData.UnityGameState.Scenario.AISettings.Reasoner != null &&
                InterLevelData.UnityGameState.Scenario.AISettings.ReasonerData != null)
            {
                // When both reasoner and data exist, the scenario's reasoner data is replaced by
                // the shared SimpleReasonerData, and that instance is what each student receives
                // below.
                InterLevelData.UnityGameState.Scenario.AISettings.ReasonerData = (ScenarioManagerLibrary.AISettingsNamespace.Reasoner.BaseReasonerData)AiManager.SimpleReasonerData;
            }
            else
            {
                if(InterLevelData.UnityGameState.Scenario.AISettings.Reasoner == null)
                {
                    Debug.LogError("Loaded scenario has no reasoner under AiSettings...");
                }
                if (InterLevelData.UnityGameState.Scenario.AISettings.ReasonerData == null)
                {
                    Debug.LogError("Loaded scenario has no reasoner data under AiSettings...");
                }
                // Leaving here skips student mind seeding, event subscriptions and the stats
                // coroutine entirely.
                return;
            }

            var classroom = InterLevelData.ScenarioEnvironment.Classroom;
            foreach (var student in _studentAvatars)
            {
                // Every student starts from the same mind: concentration 80, enjoyment 80,
                // knowledge 20.
                var startMind = new MindSnapshot
                {
                    Concentration = 80,
                    Enjoyment = 80,
                    Knowledge = 20
                };
                student.Student.OverrideMindWithSnapshot(startMind);
                // The reasoner is passed as a Type, taken from the scenario's reasoner object,
                // together with the shared data.
                student.Student.InitializeReasoner((InterLevelData.UnityGameState.Scenario.AISettings.Reasoner).GetType(), InterLevelData.UnityGameState.Scenario.AISettings.ReasonerData);
                student.AddParamsLog(null, startMind);
                // Misbehaviour limits are copied from the classroom environment into each student.
                student.MisbehavLimitLower = classroom.MisbehaviourLimitLower;
                student.MisbehavLimitUpper = classroom.MisbehaviourLimitUpper;            
            };

            // Do not let tutorial know about reasoner class
            if (_isTutorial)
                return;

            // Handlers are subscribed only outside tutorials, so the tutorial checks inside them
            // act as a second guard.
            _eventManager.OnStarted += ActionOnStarted;
            _eventManager.OnTick += ActionOnTick;
            _eventManager.OnCompleted += ActionOnCompleted;
            _eventManager.MissionStarted += OnMissionStart;
            _eventManager.MissionFinished += OnMissionFinish;

            // The coroutine is hosted on the teacher avatar, so it runs as long as that
            // MonoBehaviour keeps running coroutines.
            _teacherAvatar.StartCoroutine(UpdateTeacherStats());            
        }

        private void OnMissionFinish(object sender, MissionFinishedArgs e) { }

        private void OnMissionStart(object sender, MissionStartedArgs e) { }

        /// <summary>
        /// Only tracks lecture starts; the executable is kept so that Update can award knowledge
        /// while it runs.
        /// </summary>
        private void ActionOnStarted(ActionStartedArgs args)
        {
            if (_isTutorial)
                return;
            var exeAction = args.ExecutableAction;

            // Current lesson to add for lesson counting
            if (exeAction is TeacherLectureExecutable)
            {
                _currentLectureActivity = (TeacherLectureExecutable)exeAction;
            }
        }

        /// <summary>
        /// Only student actions and TeacherLecture or TeacherIdle actions reach student minds while
        /// ticking. A student actor updates its own mind first; with no target every other student
        /// is told, and with a student target only that target is told.
        /// </summary>
        private void ActionOnTick(ActionTickArgs args)
        {
            if (_isTutorial)
                return;
            var action = args.ExecutableAction;

            // Notify students about actions happening around them
            if (action.Actor is StudentAvatar || action.Action is TeacherLecture || action.Action is TeacherIdle)
            {
                if (action.Actor is StudentAvatar)
                    ((StudentAvatar)action.Actor).UpdateMind(action);

                if (args.ExecutableAction.Target == null)
                {
                    foreach (var student in _studentAvatars)
                    {
                        if (student != action.Actor)
                            student.UpdateMind(action);
                    }
                }
                else if (args.ExecutableAction.Target is StudentAvatar)
                {
                    var target = args.ExecutableAction.Target as StudentAvatar;
                    if (target != null)
                        target.UpdateMind(args.ExecutableAction);
                }
            }
        }

        /// <summary>
        /// Broadcasts completed teacher and student actions to minds, applies class-wide penalties
        /// for harsh teacher actions, and records which lecture types have finished.
        /// </summary>
        private void ActionOnCompleted(ActionCompletedArgs args)
        {
            if (_isTutorial)
                return;
            var completed = args.ExecutableAction;

            // Current lesson for lesson counting is done
            if (completed == _currentLectureActivity)
            {
                _currentLectureActivity = null;
            }

            if (completed.Action is TeacherAction || completed.Action is StudentAction)
            {
                // Notify students about action happening around them
                if (args.ExecutableAction.Target == null)
                {
                    foreach (var student in _studentAvatars)
                        student.UpdateMind(args.ExecutableAction);
                }
                else if (args.ExecutableAction.Target is StudentAvatar)
                {
                    var target = args.ExecutableAction.Target as StudentAvatar;

                    if(target != null)
                        target.UpdateMind(args.ExecutableAction);
                }
            }

            if (completed.Action is TeacherAction)
            {
                var type = completed.Action.GetType();
                // Ridicule, yelling and shaking always count as harsh; sending to the office
                // counts only when its result is not DealedCorrectly.
                if (type == typeof(TeacherRidicule) ||
                    type == typeof(TeacherYell) ||
                    type == typeof(TeacherShake) ||
                    (type == typeof(TeacherSendToOffice) && ((TeacherExecutableAction)completed).ActionResult != TeacherExecutableActionResult.DealedCorrectly))
                {
                    // Every student in the classroom loses 2 concentration and 2 enjoyment; a
                    // student target then loses a further 8 of each, so a target at 80/80 ends at
                    // 70/70.
                    UpdateStudentMinds(-2, -2, 0);

                    // The misbehaved one cameback from the office
                    var target = completed.Target as StudentAvatar;
                    if (target != null)
                    {
                        var mind = target.Student.GetMindSnapshot();
                        mind.Concentration -= 8;
                        mind.Enjoyment -= 8;
                        target.OverrideMindWithSnapshot(mind);
                    }
                }

                // SendToOffice just happened
                if (args.ExecutableAction.TargetExecutableAction != null && args.ExecutableAction.TargetExecutableAction.Timer < 12)
                {
                    var target = args.ExecutableAction.Target as StudentAvatar;
                    if (target != null)
                    {
                        var mind = target.Student.GetMindSnapshot();
                        mind.Concentration += 3;
                        target.OverrideMindWithSnapshot(mind);
                    }
                }

                // Update used lesson list
                if(completed.Action is TeacherLecture)
                {
                    _usedLectureActivities.Add(type);
                }
            }
        }

        /// <summary>
        /// Cached so the coroutine does not allocate a new wait object every loop.
        /// </summary>
        private readonly WaitForSeconds teacherStatsUpdateFrequency = new WaitForSeconds(1);
        /// <summary>
        /// Every second, averages the minds of students inside the classroom volume and pushes the
        /// result to the teacher's visible stats, the teacher parameters and the event manager.
        /// </summary>
        private IEnumerator UpdateTeacherStats()
        {
            while (true)
            {
                var con = 0;
                var en = 0;
                var know = 0;

                var inClassStudents =
                    _studentAvatars.Where(a => a.IsInVolume(Placement.Classroom));
                var inClassStudentCount = 0;

                foreach (var student in inClassStudents)
                {
                    var snapshot = student.Student.GetMindSnapshot();
                    con += snapshot.Concentration;
                    en += snapshot.Enjoyment;
                    know += snapshot.Knowledge;

                    inClassStudentCount++;
                }

                var conavg = 0;
                var enavg = 0;
                var knowavg = 0;

                // Integer division truncates: concentrations 80 and 81 give 161 / 2 = 80.
                if (inClassStudentCount > 0)
                {
                    conavg = con / inClassStudentCount;
                    enavg = en / inClassStudentCount;
                    knowavg = know / inClassStudentCount;
                }
                else if (!_world.IsLectureDone)
                {
                    _world.ForceLectureEnd();
                }

                if (_teacherAvatar.VisibleStats == null)
                {
                    _teacherAvatar.VisibleStats = new VisibleStats(conavg, enavg, knowavg);
                }
                else
                {
                    // Each sign is -1, 0 or 1 depending on whether the new average fell, held or
                    // rose against the previously shown value, so signs must be computed before
                    // the values are overwritten.
                    _teacherAvatar.VisibleStats.ConcentrationSign = Math.Sign(conavg - _teacherAvatar.VisibleStats.Concentration);
                    _teacherAvatar.VisibleStats.Concentration = conavg;
                    _teacherAvatar.VisibleStats.EnjoymentSign = Math.Sign(enavg - _teacherAvatar.VisibleStats.Enjoyment);
                    _teacherAvatar.VisibleStats.Enjoyment = enavg;
                    _teacherAvatar.VisibleStats.KnowledgeSign = Math.Sign(knowavg - _teacherAvatar.VisibleStats.Knowledge);
                    _teacherAvatar.VisibleStats.Knowledge = knowavg;
                }

                _teacherAvatar.Teacher.TeacherParams.ConcentrationAvg = conavg;
                _teacherAvatar.Teacher.TeacherParams.EnjoymentAvg = enavg;
                _teacherAvatar.Teacher.TeacherParams.KnowledgeAvg = knowavg;

                _eventManager.SetClassParameters(_teacherAvatar.Teacher.TeacherParams);

                yield return teacherStatsUpdateFrequency;
            }
        }

        /// <summary>
        /// Applies the same deltas to every student currently inside the classroom volume; students
        /// elsewhere are untouched, and the deltas are written back through the avatar's override.
        /// </summary>
        public void UpdateStudentMinds(int deltaConcentration, int deltaEnjoyment, int deltaKnowledge)
        {
            var students = _studentAvatars.Where(x => x.IsInVolume(Placement.Classroom));

            foreach (var student in students)
            {
                var snapshot = student.Student.GetMindSnapshot();
                snapshot.Concentration += deltaConcentration;
                snapshot.Enjoyment += deltaEnjoyment;
                snapshot.Knowledge += deltaKnowledge;
                student.OverrideMindWithSnapshot(snapshot);
            }
        }

        /// <summary>
        /// Elapsed time is truncated to a whole number, and each while loop catches up on every
        /// mark passed since the last call. For example, at 125.7 with the 60-unit check due at 60,
        /// the windows 60 to 120 and 120 to 180 are both processed and the next check moves to 180.
        /// </summary>
        public void Update(float timeElapsed)
        {
            var asInt = (int)timeElapsed;

            while (asInt >= next10MinCheckTime)
            {
                var from = next10MinCheckTime;
                var to = next10MinCheckTime + 60;

                if (!_isTutorial && _studentAvatars != null && _studentAvatars.Any())
                {
                    // Do this only in real scenario
                    var usedLectures = new HashSet<BaseAction>();

                    // A lecture counts for the window when its first trigger time or that time
                    // plus the first action's duration falls inside the window, ends included.
                    foreach (var actions in InterLevelData.UnityGameState.Scenario.Flow.LectureActions)
                    {
                        if (!actions.Actions.Any() || !actions.Triggers.Any()) continue;
                        if (!(actions.Actions[0] is TeacherLecture)) continue;

                        var lectureStart = actions.Triggers[0].Time;
                        var lectureEnd = lectureStart + actions.Actions[0].Duration;

                        if ((lectureStart >= from && lectureStart <= to) || (lectureEnd >= from && lectureEnd <= to))
                        {
                            // Count applied lectures there
                            usedLectures.Add(actions.Actions[0]);
                        }
                    }

                    // More than one counted lecture in a window raises concentration and enjoyment
                    // by 2; one or none lowers both by 5.
                    if (usedLectures.Count > 1)
                    {
                        UpdateStudentMinds(2, 2, 0);
                    }
                    else
                    {
                        UpdateStudentMinds(-5, -5, 0);
                    }
                }
                next10MinCheckTime = to;
            }

            // Every 6 units, a running lecture whose type has not completed before may add
            // knowledge: valid intro lessons give 1 up to time 60, valid mid lessons give 2 up to
            // 180, and nothing is added after that.
            while (asInt >= next1MinCheckTime)
            {
                var lessonTime = next1MinCheckTime;
                
                // Add lesson for lesson counting
                if (_currentLectureActivity != null)
                {
                    if (!(_usedLectureActivities.Contains(_currentLectureActivity.Action.GetType())))
                    {
                        var lesson = 0;
                        if (lessonTime <= 60)
                        {
                            if (KarmaUtils.ValidIntroLessons.Contains(_currentLectureActivity.Action.GetType()))
                                lesson = 1;
                        }
                        else if(lessonTime <= 180)
                        {
                            if (KarmaUtils.ValidMidLessons.Contains(_currentLectureActivity.Action.GetType()))
                                lesson = 2;
                        }
                        
                        if (lesson > 0)
                        {
                            UpdateStudentMinds(0, 0, lesson);
                        }

                    }
                } 
                // Advances from the step just processed rather than from the current time, so
                // skipped steps are each replayed with the same current lecture.
                next1MinCheckTime = lessonTime + 6;
            }
        }

        /// <summary>
        /// Each student whose CanMisbehav flag is set decides once; the flag is cleared whether or
        /// not an action type was chosen.
        /// </summary>
        public void FixedUpdate()
        {
            if (!_isTutorial && _studentAvatars != null && _studentAvatars.Any())
            {
                foreach (var studentAvatar in _studentAvatars.Where(x => x.CanMisbehav))
                {
                    var type = studentAvatar.Decide(_allStudentActions, _teacherAvatar, _random);
                    studentAvatar.CanMisbehav = false;
                    if (type == null) continue;

                    // Student is already performing (previously added) missbehaviour
                    if (studentAvatar.IsPerformingActionOfType(type)) continue;

                    Debug.Log("launching misbehaviour : [" + type.Name + "] Actor : " + studentAvatar);
                    var action = _actionFactory.CreateAction(type, studentAvatar, _teacherAvatar);
                    // The target is drawn uniformly from all students, the actor included, using
                    // the shared random generator.
                    action.Target = _studentAvatars[_random.Next(_studentAvatars.Count)];
                    // Registration hands the new action to the event manager, whose started, tick
                    // and completed events then reach the handlers above.
                    _eventManager.Register(null, action);
                }
            }
        }

        /// <summary>
        /// Returns the closest other student whose direction is within 90 degrees of the avatar's
        /// forward vector, or null when none qualifies.
        /// </summary>
        public StudentAvatar GetNearestAnyStudent(Avatar avatar)
        {
            StudentAvatar nearest = null;
            var distance = float.MaxValue;

            foreach (var student in _studentAvatars)
            {
                var isFacing = IsFacing(avatar.transform.forward, student.transform.position - avatar.transform.position, avatar.transform.up, 90f);
                if (isFacing)
                {
                    var cur = Vector3.Distance(student.transform.position, avatar.transform.position);
                    if (student != avatar && cur < distance)
                    {
                        distance = cur;
                        nearest = student;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Same nearest search, but only students within 20 degrees of the avatar's right-hand
        /// direction are considered.
        /// </summary>
        public StudentAvatar GetNearestStudent(Avatar avatar)
        {
            StudentAvatar nearest = null;
            var distance = float.MaxValue;

            foreach (var student in _studentAvatars)
            {
                var isFacing = IsRight(avatar.transform.forward, student.transform.position - avatar.transform.position, avatar.transform.up);
                if (isFacing)
                {
                    var cur = Vector3.Distance(student.transform.position, avatar.transform.position);
                    if (student != avatar && cur < distance)
                    {
                        distance = cur;
                        nearest = student;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Cross(up, forward) gives the right-hand direction in Unity's coordinates; with up
        /// (0,1,0) and forward (0,0,1) it is (1,0,0).
        /// </summary>
        private bool IsRight(Vector3 forward, Vector3 target, Vector3 up, float errormargin = 20f)
        {
            var right = Vector3.Cross(up, forward);

            // Is target behind or in-front ?
            return IsFacing(right, target, up, errormargin);
        }

        /// <summary>
        /// Requires a positive dot product and an angle strictly below the margin: a target 45
        /// degrees off passes with margin 90 but fails with the default 20. A zero-length direction
        /// normalizes to zero, giving a dot of 0 and false.
        /// </summary>
        private bool IsFacing(Vector3 from, Vector3 to, Vector3 up, float errormargin = 20f)
        {
            // Is target behind or in-front ?
            var dot = Vector3.Dot(from.normalized, to.normalized);
            if (dot > 0)
            {
                // Check if the target is within the error margin towards the look direction
                var angle = Mathf.Abs(Mathf.Acos(Mathf.Clamp(dot, -1f, 1f)) * Mathf.Rad2Deg);
                if (angle < errormargin)
                {
                    // In front within projected positions
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
