/*
 * Inquiring-question lecture step. TeacherLectureExecutable.Starting replaces the 10f. Without a
 * positive Action.Duration, the 34-character text gives 1.7 s and the 5 s minimum applies.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;namespace Assets.Scripts.Actions
{
    public class TeacherIntroQuestionExecutable : TeacherLectureExecutable, ILecture
    {

        public TeacherIntroQuestionExecutable()
        {
            Duration = 10f;
            Action = new TeacherIntroQuestion
            {
                Text = "<<inquiring question placeholder>>",
                Name = "Inquiring question",
            };
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_INQUIRING_QUESTION);
        }
    }
}
