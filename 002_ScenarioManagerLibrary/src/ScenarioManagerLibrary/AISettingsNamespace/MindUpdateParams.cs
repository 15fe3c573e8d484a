using ScenarioManagerLibrary.LectureFlowNamespace;

namespace ScenarioManagerLibrary.AISettingsNamespace
{
    /// <summary>
    /// What a student's mind is told about one action happening around it (see Mind.Update).
    /// </summary>
    public class MindUpdateParams
    {
        public AISettings AiSettings { get; set; }
        /// <summary>The action happening (a student's or the teacher's).</summary>
        public BaseAction AppliedAction { get; set; }
        /// <summary>The student action the applied action deals with, if any.</summary>
        public BaseAction TargetAction { get; set; }
        /// <summary>How often the teacher already did this type of action.</summary>
        public int RepeatCount { get; set; }
        /// <summary>How far a lecture runs past its planned time.</summary>
        public float LectureOvertime { get; set; }
        /// <summary>Distance from the actor to this student.</summary>
        public float DistanceToAction { get; set; }
        public bool IsForced { get; set; }
        /// <summary>Elapsed time the effect applies for, in game minutes.</summary>
        public float DeltaTime { get; set; }
    }
}
