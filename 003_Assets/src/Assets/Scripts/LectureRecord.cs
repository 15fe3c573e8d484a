/*
 * Collects what happens during a lecture and turns it into a serializable report. LectureRecord is
 * fed from outside: ActionStarted and MissionStarted add records stamped with KarmaTime.Time, and
 * the matching Finished, Suspended and Resumed calls look those records up again. Update, called
 * repeatedly with the teacher and NPC avatars, samples mind snapshots at a fixed interval. Reading
 * Result flattens the records into mission, action, activity and snapshot lists plus usage counts.
 * EndGameReport wraps such a result with user, date, classroom and scenario data and computes the
 * final score. The result types keep enums as strings, so only the string form is serialized.
 */
using Assets.Scripts.Actions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Active time for one named tab. LectureRecord seeds four of these at zero, and LectureResult
    /// adds the same entry objects to its own list, so a later change to an entry shows in both.
    /// </summary>
    public class TabDurationEntry
    {
        public TabDurationEntry()
        {
        }
        public string TabName { get; set; }
        public float ActiveTime { get; set; }
    }

    public class LectureRecord
    {
        /// <summary>
        /// Interval between snapshots taken in Update, in the units of KarmaTime.DeltaTime.
        /// </summary>
        public const float SnapshotResolution = 5f;
        /// <summary>
        /// Starts just above SnapshotResolution so the very first Update takes a snapshot instead
        /// of waiting a full interval.
        /// </summary>
        private float _snapshotTimer = 5.0001f;

        public LectureRecord()
        {
            ActionRecords = new List<ActionRecord>();
            MissionRecords = new List<MissionRecord>();
            StudentToSnapshots = new Dictionary<int, List<SerializableVector3>>();
            TeacherSnapshots = new List<SerializableVector3>();

            // Initialize each tab with 0 s duration
            TabDurations = new List<TabDurationEntry>
            {
                new TabDurationEntry
                {
                    // These four names also fix the order in which the tabs appear in the copied
                    // LectureResult list.
                    TabName   = "ScenarioTab",
                    ActiveTime = 0f
                },
                new TabDurationEntry
                {
                    TabName   = "ClassroomLayoutTab",
                    ActiveTime = 0f
                },
                new TabDurationEntry
                {
                    TabName   = "CourseFlowTab",
                    ActiveTime = 0f
                },
                new TabDurationEntry
                {
                    TabName   = "DifficultyTab",
                    ActiveTime = 0f
                }
            };
        }

        /// <summary>
        /// Copied into LectureResult; EndGameReport.CalculateScore then replaces the result's copy
        /// with its own calculation.
        /// </summary>
        public int Score { get; set; }

        public List<TabDurationEntry> TabDurations { get; set; }

        public List<ActionRecord> ActionRecords
        {
            get;
            set;
        }

        public List<MissionRecord> MissionRecords
        {
            get;
            set;
        }

        public List<Vector3> TeacherPositions
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by student desk number; each list gains one (concentration, enjoyment, knowledge)
        /// sample per snapshot interval, in time order.
        /// </summary>
        public Dictionary<int, List<SerializableVector3>> StudentToSnapshots
        {
            get;
            set;
        }

        /// <summary>
        /// The teacher's class-wide averages in the same (concentration, enjoyment, knowledge)
        /// order, one sample per snapshot interval.
        /// </summary>
        public List<SerializableVector3> TeacherSnapshots
        {
            get;
            set;
        }

        /// <summary>
        /// Overwritten on every Update with the avatar's running total rather than summed here.
        /// </summary>
        public float TeacherTravelAmount { get; set; }

        /// <summary>
        /// Builds a fresh LectureResult on every read, so each access reflects the record at that
        /// moment; the snapshot lists and tab entries are shared by reference, not copied.
        /// </summary>
        public LectureResult Result
        {
            get
            {
                return new LectureResult(this);
            }
        }

        /// <summary>
        /// Returns the earliest record whose action Id matches, or null. If the same action was
        /// started more than once, later finish, suspend and resume calls all update that first
        /// record.
        /// </summary>
        public ActionRecord FindActionRecord(Guid baseActionId)
        {
            return ActionRecords.FirstOrDefault(x => x.ExecutableAction.Action.Id == baseActionId);
        }

        /// <summary>
        /// Matches with == on Mission and returns the first match, or null.
        /// </summary>
        public MissionRecord FindMissionRecord(ScenarioManagerLibrary.LectureFlowNamespace.Mission m)
        {
            return MissionRecords.FirstOrDefault(x => x.Mission == m);
        }


        /// <summary>
        /// The start time is KarmaTime.Time truncated to int, e.g. 12.9 becomes 12. No check is
        /// made for an existing record of the same action, so a repeated start adds a second
        /// record.
        /// </summary>
        public void ActionStarted(ExecutableAction exAc)
        {
            ActionRecords.Add(new ActionRecord() { StartTime = (int)KarmaTime.Time, ExecutableAction = exAc });
        }

        /// <summary>
        /// A missing record only logs an error; nothing is thrown and no record is created.
        /// </summary>
        public void ActionFinished(ExecutableAction exAc)
        {
            var rec = FindActionRecord(exAc.Action.Id);
            if (rec != null)
                rec.FinishTime = (int)KarmaTime.Time;
            else
                Debug.LogError("LectureRecord::ActionFinished Error : Couldn't find action with baseAction : " + exAc.Action.Id);
        }

        /// <summary>
        /// Unlike start and finish, suspend and resume keep the float time. Each call appends one
        /// (time, true) entry, which pairs with the (time, false) entries from ActionResumed only
        /// by list order.
        /// </summary>
        public void ActionSuspended(ExecutableAction exAc)
        {
            var rec = FindActionRecord (exAc.Action.Id);
            if (rec != null)
                rec.SuspendTimes.Add (new ScenarioManagerLibrary.CommonNamespace.Tuple<float, bool>(KarmaTime.Time, true));
            else
                Debug.LogError("LectureRecord::ActionSuspended Error : Couldn't find action with baseAction : " + exAc.Action.Id);
        }

        /// <summary>
        /// Appends (time, false); the entry is not checked against a preceding suspend.
        /// </summary>
        public void ActionResumed(ExecutableAction exAc)
        {
            var rec = FindActionRecord (exAc.Action.Id);
            if (rec != null)
                rec.SuspendTimes.Add (new ScenarioManagerLibrary.CommonNamespace.Tuple<float, bool>(KarmaTime.Time, false));
            else
                Debug.LogError("LectureRecord::ActionResumed Error : Couldn't find action with baseAction : " + exAc.Action.Id);
        }

        /// <summary>
        /// Stamped with the truncated current time; MissionFinished later fills in the finish time
        /// and outcome on this record.
        /// </summary>
        public void MissionStarted(ScenarioManagerLibrary.LectureFlowNamespace.Mission m)
        {
            MissionRecords.Add(new MissionRecord() { StartTime = (int)KarmaTime.Time, Mission = m });
        }

        /// <summary>
        /// Sets finish time and success together on the first matching record; an unknown mission
        /// only logs.
        /// </summary>
        public void MissionFinished(ScenarioManagerLibrary.LectureFlowNamespace.Mission m, bool succ)
        {
            var rec = FindMissionRecord(m);
            if (rec != null)
            {
                rec.FinishTime = (int)KarmaTime.Time;
                rec.Success = succ;
            }
            else
                Debug.LogError("LectureRecord::MissionFinished Error : Couldn't find mission : " + m);

        }

        /// <summary>
        /// Meant to be called repeatedly, e.g. once per frame. The timer is checked before
        /// DeltaTime is added, and a snapshot needs it to pass SnapshotResolution, not just reach
        /// it. With a DeltaTime of 1, snapshots fall on calls 1, 7, 13 and so on.
        /// </summary>
        public void Update(TeacherAvatar teacherAvatar, List<NpcAvatar> npcAvatars)
        {
            if (_snapshotTimer > SnapshotResolution)
            {
                foreach (NpcAvatar npcAvatar in npcAvatars)
                {
                    // Every avatar in the list must be a StudentAvatar, because the result of the
                    // cast is used without a null check.
                    StudentAvatar studentAvatar = npcAvatar as StudentAvatar;

                    var snap = studentAvatar.Student.GetMindSnapshot();
                    // The first sample for a desk number creates its list and later ones append to
                    // it, keeping one series per desk.
                    if (StudentToSnapshots.ContainsKey(studentAvatar.Student.DeskNumber))
                    {
                        StudentToSnapshots[studentAvatar.Student.DeskNumber].Add(new SerializableVector3(snap.Concentration, snap.Enjoyment, snap.Knowledge));
                    }
                    else
                    {
                        StudentToSnapshots.Add(studentAvatar.Student.DeskNumber, new List<SerializableVector3>() { new SerializableVector3(snap.Concentration, snap.Enjoyment, snap.Knowledge) });
                    }
                }

                var teacherParams = teacherAvatar.Teacher.TeacherParams;
                // The Vector3 is converted implicitly to SerializableVector3, and the averages are
                // cast to float first.
                TeacherSnapshots.Add(new Vector3((float)teacherParams.ConcentrationAvg, (float)teacherParams.EnjoymentAvg, (float)teacherParams.KnowledgeAvg));

                // The reset comes before the DeltaTime add below, so this frame's delta counts
                // toward the next interval.
                _snapshotTimer = 0;
            }
            _snapshotTimer += KarmaTime.DeltaTime;

            TeacherTravelAmount = teacherAvatar.DistanceTraveled;
        }

        /// <summary>
        /// Adds the mediator's ready-made record directly, without stamping times or checking for
        /// an existing record of the same mission.
        /// </summary>
        public void AddRecord(MissionMediator aMediator)
        {
            MissionRecords.Add(aMediator.Record);
        }
    }




	/// <summary>
	/// Final report for one lecture. The parameterless constructor only creates an empty
	/// LectureResult and an empty Classroom.
	/// </summary>
	[System.Serializable]
    public class EndGameReport
    {
        public EndGameReport()
        {
            LectureResult = new LectureResult();
            Classroom = new ScenarioManagerLibrary.ScenarioEnvironmentNamespace.Classroom();
        }

        /// <summary>
        /// Pulls the user, classroom and, optionally, the video path from global state, then scores
        /// the lecture. The score is written into the passed LectureResult.
        /// </summary>
        public EndGameReport(LectureResult lectureResult, ScenarioManagerLibrary.ScenarioEnvironmentNamespace.TeacherParams teacherParams, string scenarioName)
        {
            Username = KarmaUtils.GetUserFullName();

            DateTime date = DateTime.Today;
            // Day/month/year with no zero padding, so single-digit days and months stay one
            // character.
            Date = string.Format("{0}/{1}/{2}", date.Day, date.Month, date.Year);
            
            LectureResult = lectureResult;
            Classroom = InterLevelData.ScenarioEnvironment.Classroom;
            ScenarioName = scenarioName;
            if (InterLevelData.AppConfig.EnableVideoLog)
            {
                // Only looked up when video logging is enabled; otherwise SavedVideoPath stays
                // null.
                SavedVideoPath = KarmaManagers.VideoLogManager.GetLastVideoPath();
            }

            // LectureResult must be assigned before this call, because scoring reads its activity
            // list and writes its Score.
            CalculateScore(teacherParams);


            int levelNum = 0;
            // Level comes from UnityGameState's scenario name, not from the scenarioName argument.
            // It is set only when that name parses as an integer; otherwise it stays 0.
            if (Int32.TryParse(InterLevelData.UnityGameState.Scenario.Name, out levelNum))
            {
                Level = levelNum;
            }
        }

        public string Username { get; set; }

        public string Date { get; set; }

        public LectureResult LectureResult { get; set; }

        /// <summary>
        /// Left out of Newtonsoft JSON output.
        /// </summary>
        [JsonIgnore]
        public ScenarioManagerLibrary.ScenarioEnvironmentNamespace.Classroom Classroom { get; set; }

        public string ScenarioName { get; set; }

        public string SavedVideoPath { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// Score = clamp(int(commPoints * 0.3 + karmaAvg * 0.7), 0, 100). Example: 2 intro types
        /// give 30, 1 middle type gives 15, no outro type gives 0, and a board or tablet completion
        /// adds 10, for 55. With a karma average of 60, that is about 16.5 + 42 = 58.5, truncated
        /// to 58.
        /// </summary>
        private void CalculateScore(ScenarioManagerLibrary.ScenarioEnvironmentNamespace.TeacherParams teacherParams)
        {
            HashSet<Type> introPack = new HashSet<Type>();
            HashSet<Type> midPack = new HashSet<Type>();
            HashSet<Type> endPack = new HashSet<Type>();
            bool usedTablet = false;

            foreach (var aR in LectureResult.ActivityResults)
            {
                // Turns the stored assembly-qualified name back into a Type for the valid-lesson
                // lookups.
                var type = Type.GetType(aR.Type);

                // Activities are bucketed by start time: under 60 is intro, 60 to 179 is middle,
                // and 180 or later is outro. Each counts only if its type is in that phase's valid
                // list.
                if (aR.StartTime < 60)
                {
                    if (KarmaUtils.ValidIntroLessons.Contains(type))
                    {
                        // The sets hold distinct types, so repeating the same activity within one
                        // phase adds nothing.
                        introPack.Add(type);
                    }
                }
                else if (aR.StartTime < 180)
                {
                    if (KarmaUtils.ValidMidLessons.Contains(type))
                    {
                        midPack.Add(type);
                    }
                }
                else if (KarmaUtils.ValidOutroLessons.Contains(type))
                {
                    endPack.Add(type);
                }

                // A single activity completed on either board or tablet is enough to earn the flat
                // bonus, and the bonus is added once.
                if (aR.TechState == Actions.LectureTechState.CompletedBoard || aR.TechState == Actions.LectureTechState.CompletedTablet)
                {
                    usedTablet = true;
                }
            }

            // 0, 1 or 2 distinct types give 0, 15 or 30 points, and three or more are capped at
            // 30. Communication points therefore top out at 100 including the bonus.
            int introPos = introPack.Count > 2 ? 30 : introPack.Count * 15;
            int midPos   = midPack.Count   > 2 ? 30 : midPack.Count  * 15;
            int endPos   = endPack.Count   > 2 ? 30 : endPack.Count  * 15;

            int commPoints = introPos + midPos + endPos;
            if (usedTablet)
            {
                commPoints += 10;
            }

            // Plain mean of the teacher's three averages.
            float karmaAvg = ((float)teacherParams.ConcentrationAvg + (float)teacherParams.KnowledgeAvg + (float)teacherParams.EnjoymentAvg) / 3f;


            // The int cast truncates before the value is clamped into 0 to 100.
            LectureResult.Score = Mathf.Clamp((int)((float)commPoints * .3f + karmaAvg * .7f), 0, 100);
        }

    }

    /// <summary>
    /// One desk number with its snapshot series, letting the per-desk dictionary be stored as a
    /// list. The list passed in is kept, not copied.
    /// </summary>
    [Serializable]
    public class StudentSnapshotHolder
    {
        public StudentSnapshotHolder()
        {
            Snapshots = new List<SerializableVector3>();
        }
        public StudentSnapshotHolder(int studentId, List<SerializableVector3> snapshots)
        {
            StudentId = studentId;
            Snapshots = snapshots;
        }
        public int StudentId { get; set; }
        public List<SerializableVector3> Snapshots { get; set; }
    }

    [Serializable]
    public class LectureResult
    {
        public Dictionary<string, int> TpackPositiveCounts;
        public Dictionary<string, int> TpackNegativeCounts;

        public LectureResult()
        {
            MissionResults = new List<MissionResult>();
            MisbehaveResult = new List<StudentActionResult>();
            ActionResults = new List<ActionResult>();
            ActivityResults = new List<TeacherLectureActionResult>();
            StudentSnapshots = new List<StudentSnapshotHolder>();
            TeacherSnapshots = new List<SerializableVector3>();

            TpackPositiveCounts = new Dictionary<string, int>();
            TpackNegativeCounts = new Dictionary<string, int>();

            TabDurations = new List<TabDurationEntry>();
        }

        /// <summary>
        /// Sorts each action record into exactly one of ActionResults or ActivityResults.
        /// Misbehaviours are additionally listed in MisbehaveResult, and missions become
        /// MissionResults in record order.
        /// </summary>
        public LectureResult(LectureRecord lr) : this()
        {
            Score = lr.Score;

            StudentSnapshots = new List<StudentSnapshotHolder>();

            foreach (var pair in lr.StudentToSnapshots)
            {
                StudentSnapshots.Add(new StudentSnapshotHolder(pair.Key, pair.Value));
            }

            TeacherSnapshots = lr.TeacherSnapshots;

            TeacherTravelAmount = lr.TeacherTravelAmount;

            foreach (var missionRec in lr.MissionRecords)
            {
                MissionResults.Add(new MissionResult(missionRec));
            }

            // A misbehaviour is a StudentAction flagged IsMisbehaviour; the loop below repeats the
            // same test.
            var misbehs = lr.ActionRecords.Where(rec => rec.ExecutableAction.Action is ScenarioManagerLibrary.LectureFlowNamespace.StudentAction && rec.ExecutableAction.Action.IsMisbehaviour);

            foreach (var msbh in misbehs)
            {
                MisbehaveResult.Add(new StudentActionResult(msbh));
            }

            foreach (var ar in lr.ActionRecords)
            {
                // The misbehaviour test runs first. A StudentAction that is not a misbehaviour
                // falls through to the teacher test and otherwise becomes a plain ActionResult.
                if (ar.ExecutableAction.Action is ScenarioManagerLibrary.LectureFlowNamespace.StudentAction && ar.ExecutableAction.Action.IsMisbehaviour)
                {
                    ActionResults.Add(new StudentActionResult(ar));
                }
                else if (ar.ExecutableAction is TeacherExecutableAction)
                {
                    // Lecture executables are caught inside the teacher branch, so they land only
                    // in ActivityResults, the list EndGameReport scores.
                    if (ar.ExecutableAction is TeacherLectureExecutable)
                    {
                        ActivityResults.Add(new TeacherLectureActionResult(ar));
                    }
                    else
                    {
                        ActionResults.Add(new TeacherActionResult(ar));
                    }
                }
                else
                {
                    ActionResults.Add(new ActionResult(ar));
                }
            }

            // Counts every record of each executable type, including records that never received a
            // finish time.
            FocusCount      = lr.ActionRecords.Count(x => x.ExecutableAction is TeacherFocusExecutable);
            EyeContactCount = lr.ActionRecords.Count(x => x.ExecutableAction is TeacherLookAtStudentExecutable);
            BoardUseCount   = lr.ActionRecords.Count(x => x.ExecutableAction is OpenBoardExecutable);

            // copy out the durations
            lr.TabDurations.ForEach(tabs =>
            {
                // Entries are added by reference, so the result shares TabDurationEntry objects
                // with the record.
                TabDurations.Add(tabs);
            });
        }



        public int Score { get; set; }

        public List<MissionResult> MissionResults { get; private set; }
        
        public List<StudentActionResult> MisbehaveResult { get; set; }

        public List<ActionResult> ActionResults { get; private set; }

        public List<TeacherLectureActionResult> ActivityResults { get; private set; }

        public List<StudentSnapshotHolder> StudentSnapshots { get; private set; }
        
        public List<TabDurationEntry> TabDurations { get; private set; }

        /// <summary>
        /// Adds one per occurrence, so a name repeated in tpackList is counted repeatedly; a new
        /// name starts at 1.
        /// </summary>
        private void AddTpacksTo(Dictionary<string, int> countDict, IEnumerable<string> tpackList)
        {
            foreach (var tpack in tpackList)
            {
                if (countDict.ContainsKey(tpack))
                {
                    countDict[tpack]++;
                }
                else
                {
                    countDict.Add(tpack, 1);
                }
            }
        }

        public decimal DealPercent { get; set; }
        public decimal CorrectDealPercent { get; set; }
        public decimal WrongDealPercent { get; set; }
        public int CorrectDealCount { get; set; }
        public int WrongDealCount { get; set; }
        public float TeacherTravelAmount { get; set; }
        public int FocusCount { get; set; }
        public int EyeContactCount { get; set; }
        public int BoardUseCount { get; set; }


        public List<SerializableVector3> TeacherSnapshots { get; set; }
    }
    
    [System.Serializable]
    public class MissionResult
    {
        public MissionResult()
        {
        }

        /// <summary>
        /// Times are turned into strings by Util.TimeFormat. Each TPACK name must be a StringId
        /// member name or Enum.Parse throws, and it becomes "name - localized text". A null
        /// TpackList yields an empty list.
        /// </summary>
        public MissionResult(MissionRecord m)
        {
            MissionType = m.Mission.GetType().ToString();
            MissionText = m.Mission.MissionText;
            StartTime = ScenarioManagerLibrary.Common.Util.TimeFormat(m.StartTime);
            FinishTime = ScenarioManagerLibrary.Common.Util.TimeFormat(m.FinishTime);
            Tpacks = m.Mission.TpackList != null ? m.Mission.TpackList.Select(x => x + " - " + ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString((ScenarioManagerLibrary.LocalizationNamespace.StringId)(Enum.Parse(typeof(ScenarioManagerLibrary.LocalizationNamespace.StringId), x)))).ToList()
                : new List<string>();
            Success = m.Success;
        }

        public String MissionType { get; set; }

        public String MissionText { get; set; }

        public String StartTime { get; set; }

        public String FinishTime { get; set; }

        public List<string> Tpacks { get; set; }

        public bool Success { get; set; }
    }

    [System.Serializable]
    public class ActionResult
    {
        public ActionResult()
        {
        }

        /// <summary>
        /// Keeps the actor's object name and AvatarId as strings and copies the integer start and
        /// finish times unchanged.
        /// </summary>
        public ActionResult(ActionRecord ar)
        {
            ActionStringId = ar.ExecutableAction.Action.StringId; 
            ActorName = ar.ExecutableAction.Actor.name;       
            ActorId = ar.ExecutableAction.Actor.AvatarId.ToString();     
            StartTime = ar.StartTime;         
            FinishTime = ar.FinishTime;       
        }


        public String ActorName { get; set; }

        public String ActorId { get; set; }
        
        public int StartTime { get; set; }

        public int FinishTime { get; set; }

        public String ActionStringIdString { get; set; }

        /// <summary>
        /// Only ActionStringIdString is written by LitJson and XmlSerializer. This property parses
        /// it on every read, so reading it throws while the string is still null.
        /// </summary>
        [LitJson.JsonIgnore, XmlIgnore]
        public ScenarioManagerLibrary.LocalizationNamespace.StringId ActionStringId
        {
            get { return (ScenarioManagerLibrary.LocalizationNamespace.StringId)Enum.Parse(typeof(ScenarioManagerLibrary.LocalizationNamespace.StringId), ActionStringIdString); }
            set { ActionStringIdString = value.ToString();  }
        }
    }

    [Serializable]
    public class StudentActionResult : ActionResult
    {
        public StudentActionResult()
        {
        }

        /// <summary>
        /// The actor must be a StudentAvatar and the action a StudentAction. StudentId is the
        /// student's desk number.
        /// </summary>
        public StudentActionResult(ActionRecord ar) : base(ar)
        {
            StudentId = ((StudentAvatar)ar.ExecutableAction.Actor).Student.DeskNumber;
            State = (ar.ExecutableAction.Action as ScenarioManagerLibrary.LectureFlowNamespace.StudentAction).DealedState;
        }

        public int StudentId { get; set; }

        public string StateString { get; set; }

        /// <summary>
        /// Same string-backed pattern as ActionStringId: only StateString is serialized, and each
        /// read parses it.
        /// </summary>
        [LitJson.JsonIgnore, XmlIgnore]
        public ScenarioManagerLibrary.LectureFlowNamespace.ActionDealedState State 
        {
            get { return (ScenarioManagerLibrary.LectureFlowNamespace.ActionDealedState)Enum.Parse(typeof(ScenarioManagerLibrary.LectureFlowNamespace.ActionDealedState), StateString); }
            set { StateString = value.ToString(); }
        }

    }


    [Serializable]
    public class TeacherActionResult : ActionResult
    {
        public TeacherActionResult()
        {
            TargetStudentIds = new List<int>();
        }

        /// <summary>
        /// A StudentAvatar in Target takes precedence. Otherwise, entries in Targets that are not
        /// students are skipped and the rest contribute their desk numbers. TargetActionType stays
        /// null when there is no target executable.
        /// </summary>
        public TeacherActionResult(ActionRecord ar) : base(ar)
        {
            var exAc = (TeacherExecutableAction)ar.ExecutableAction;

            ActionResult = exAc.ActionResult;
            TargetStudentIds = new List<int>();
            StudentAvatar single = exAc.Target as StudentAvatar;
            if (single != null)
            {
                TargetStudentIds.Add(single.Student.DeskNumber);
            }
            else if (exAc.Targets != null && exAc.Targets.Count > 0)
            {
                foreach (var target in exAc.Targets)
                {
                    single = target as StudentAvatar;
                    if (single != null)
                    {
                        TargetStudentIds.Add(single.Student.DeskNumber);
                    }
                }
            }

            if (ar.ExecutableAction.TargetExecutableAction != null)
            {
                TargetActionType = ar.ExecutableAction.TargetExecutableAction.Action.GetType().AssemblyQualifiedName;
            }
        }

        public String TargetActionType { get; set; }

        public List<int> TargetStudentIds { get; set; }

        public string ActionResultString { get; set; }

        /// <summary>
        /// String-backed like the other enum properties; only ActionResultString is serialized.
        /// </summary>
        [LitJson.JsonIgnore, XmlIgnore]
        public TeacherExecutableActionResult ActionResult
        {
            get { return (TeacherExecutableActionResult)Enum.Parse(typeof(TeacherExecutableActionResult), ActionResultString); }
            set { ActionResultString = value.ToString(); }
        }
    }

    [Serializable]
    public class TeacherLectureActionResult : TeacherActionResult
    {
        public TeacherLectureActionResult()
        {
        }

        public TeacherLectureActionResult(ActionRecord ar) : base(ar)
        {
            // Type holds the executable's assembly-qualified name, which
            // EndGameReport.CalculateScore resolves with Type.GetType to match against the valid
            // lesson lists.
            Type = ar.ExecutableAction.GetType().AssemblyQualifiedName;
            Text = ar.ExecutableAction.Action.Text;
            TechActionRequired = ((TeacherLectureExecutable)ar.ExecutableAction).TechActionRequired;
            TechState = ((TeacherLectureExecutable)ar.ExecutableAction).TechState;

            // The colour is fetched from the timeline view when the result is built and stored as
            // a SerializableColor.
            TimelineColor = KarmaManagers.TimelineView.GetTimelineColorFor((TeacherLectureExecutable)ar.ExecutableAction);
        }

        public String Type { get; set; }

        public String Text { get; set; }

        public bool TechActionRequired { get; set; }

        public SerializableColor TimelineColor { get; set; }

        public string TechStateString { get; set; }

        /// <summary>
        /// Only TechStateString is serialized; CalculateScore reads this property to award the
        /// board or tablet bonus.
        /// </summary>
        [LitJson.JsonIgnore, XmlIgnore]
        public LectureTechState TechState
        {
            get { return (LectureTechState)Enum.Parse(typeof(LectureTechState), TechStateString); }
            set { TechStateString = value.ToString(); }
        }
    }


    /// <summary>
    /// Name and GetName read the same field; Time reads and writes _nextTime.
    /// </summary>
    [Serializable]
    public class ScenarioLog
    {

        string _name;
        int _nextTime;

        public ScenarioLog()
        {

        }

        public string GetName()
        {
            return _name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public int Time
        {
            get { return _nextTime; }
            set { _nextTime = value; }

        }


    }
    /// <summary>
    /// The nested classes are plain field holders; only TeachingPlan initialises a field, an empty
    /// CourseFlow dictionary.
    /// </summary>
    [Serializable]
    public class ScenarioRecord
    {
        public ScenarioRecord()
        {

        }

        public class DeskArrangement
        {

            public string _name;
            public int _nextTime;

        }
        public class TeachingPlan
        {
            public int _nextTime;

            public Dictionary<string, int> _CourseFlow = new Dictionary<string, int>();
        }


        public class ScenarioDifficulty
        {
            public int _difficultyLevel;
            public int _nextTime;

        }
    }

    /// <summary>
    /// Start and finish are whole numbers because LectureRecord truncates KarmaTime.Time.
    /// LectureRecord sets Success only in MissionFinished.
    /// </summary>
    public class MissionRecord
    {
        public MissionRecord()
        {
        }

        public int StartTime
        {
            get;
            set;
        }

        public int FinishTime
        {
            get;
            set;
        }

        public bool Success
        {
            get;
            set;
        }

        public MissionState MissionState 
        { 
            get; 
            set; 
        }

        public ScenarioManagerLibrary.LectureFlowNamespace.Mission Mission 
        {
            get;
            set;
        }
    }
}
