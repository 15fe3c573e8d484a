/*
 * Lesson-of-the-day lecture step whose Starting only defers to TeacherLectureExecutable. The
 * constructor sets no Action, so one must be assigned before Starting reads its text and
 * requirements.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherLectureContentExecutable : TeacherLectureExecutable
    {
        public TeacherLectureContentExecutable()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_OF_THE_DAY);
        }

        public override void Starting()
        {
            base.Starting();
        }
    }
}
