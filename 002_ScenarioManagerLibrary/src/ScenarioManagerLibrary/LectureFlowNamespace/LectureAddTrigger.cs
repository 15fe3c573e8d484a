namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Fires when a lecture of the same type as LectureAction is added to the flow.
    /// </summary>
    public class LectureAddTrigger : KarmaTrigger
    {
        public TeacherLecture LectureAction { get; set; }
    }
}
