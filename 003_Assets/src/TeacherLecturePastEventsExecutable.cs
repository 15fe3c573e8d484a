/*
 * Past-events lecture step: only its localized label is its own, and the rest of its lecture flow
 * is inherited from TeacherLectureExecutable.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherLecturePastEventsExecutable : TeacherLectureExecutable
    {
        
        public TeacherLecturePastEventsExecutable()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_PAST_EVENTS);
        }
    }
}
