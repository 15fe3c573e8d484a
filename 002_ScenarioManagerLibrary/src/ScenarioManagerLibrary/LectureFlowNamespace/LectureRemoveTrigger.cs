/*
 * A KarmaTrigger that carries one TeacherLecture as its LectureAction.
 */
namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class LectureRemoveTrigger : KarmaTrigger
    {
        public TeacherLecture LectureAction { get; set; }
    }
}
