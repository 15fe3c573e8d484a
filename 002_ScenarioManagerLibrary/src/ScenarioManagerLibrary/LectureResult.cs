/*
 * Defines the serializable data collected over one lecture. A LectureResult gathers the score,
 * deal percentages and counts, travel and usage counters, per-mission outcomes, logged student and
 * teacher actions, Tpack counters and per-student position snapshots. Action results store their
 * enum values as strings. Each also has a typed property that parses or formats that string and
 * that XML and JSON serializers skip, so only the string form is written.
 */
using Newtonsoft.Json;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary
{
    /// <summary>
    /// Three public float fields, which serializers write directly as x, y and z.
    /// </summary>
    [Serializable]
    public struct SerializableVector3
    {
        public SerializableVector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float x;
        public float y;
        public float z;
    }

    [Serializable]
    public class StudentSnapshotHolder
    {
        public int StudentId { get; set; }

        /// <summary>
        /// Holds one student's positions in the order they were added.
        /// </summary>
        public List<SerializableVector3> Snapshots { get; set; }

        public StudentSnapshotHolder()
        {
            Snapshots = new List<SerializableVector3>();
        }
    }

    [Serializable]
    public class LectureResult
    {
        public int Score { get; set; }

        /// <summary>
        /// The setter is private, so outside code adds to the list the constructor creates rather
        /// than replacing it.
        /// </summary>
        public List<MissionResult> MissionResults { get; private set; }

        public List<StudentActionResult> MisbehaveResult { get; set; }

        public List<ActionResult> ActionResults { get; private set; }

        public List<TeacherLectureActionResult> ActivityResults { get; private set; }

        public List<StudentSnapshotHolder> StudentSnapshots { get; private set; }

        public decimal DealPercent { get; set; }
        public decimal CorrectDealPercent { get; set; }
        public decimal WrongDealPercent { get; set; }

        public int CorrectDealCount { get; set; }
        public int WrongDealCount { get; set; }

        public float TeacherTravelAmount { get; set; }

        public int FocusCount { get; set; }
        public int EyeContactCount { get; set; }
        public int BoardUseCount { get; set; }

        /// <summary>
        /// Creates every list and both dictionaries, so a new result starts empty rather than null.
        /// </summary>
        public LectureResult()
        {
            MissionResults = new List<MissionResult>();
            MisbehaveResult = new List<StudentActionResult>();
            ActionResults = new List<ActionResult>();
            ActivityResults = new List<TeacherLectureActionResult>();
            StudentSnapshots = new List<StudentSnapshotHolder>();
            TpackPositiveCounts = new Dictionary<string, int>();
            TpackNegativeCounts = new Dictionary<string, int>();
        }

        /// <summary>
        /// These are public fields, not properties, and hold one count per string key. Newtonsoft
        /// serializes public fields as well as properties.
        /// </summary>
        public Dictionary<string, int> TpackPositiveCounts;
        public Dictionary<string, int> TpackNegativeCounts;
    }

    [Serializable]
    public class MissionResult
    {
        public string MissionType { get; set; }
        public string MissionText { get; set; }
        public string StartTime { get; set; }
        public string FinishTime { get; set; }
        public List<string> Tpacks { get; set; }
        public bool Success { get; set; }
    }


    [Serializable]
    public class ActionResult
    {
        public String ActorName { get; set; }

        public string ActorId { get; set; }

        public int StartTime { get; set; }

        public int FinishTime { get; set; }

        /// <summary>
        /// The stored form of ActionStringId: whatever the typed setter's ToString produced.
        /// </summary>
        public string ActionStringIdString { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public StringId ActionStringId
        {
            get
            {
                return (StringId)Enum.Parse(typeof(StringId), ActionStringIdString);
            }
            set
            {
                ActionStringIdString = value.ToString();
            }
        }
    }

    [Serializable]
    public class StudentActionResult : ActionResult
    {
        public int StudentId { get; set; }

        public string StateString { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public ActionDealedState State
        {
            get
            {
                return (ActionDealedState)Enum.Parse(typeof(ActionDealedState), StateString);
            }
            set
            {
                StateString = value.ToString();
            }
        }
    }

    [Serializable]
    public class TeacherActionResult : ActionResult
    {
        public String TargetActionType { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<int> TargetStudentIds { get; set; }
        public string ActionResultString { get; set; }
    }

    [Serializable]
    public class TeacherLectureActionResult : TeacherActionResult
    {
        public String Type { get; set; }
        public String Text { get; set; }
        public bool TechActionRequired { get; set; }
        public string TechStateString { get; set; }
    }
}
