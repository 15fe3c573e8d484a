/*
 * History introduction step, labelled with the intro-to-subject string.
 * TeacherLectureExecutable.Starting replaces the 20f. A positive Action.Duration wins; otherwise
 * the 7 characters of "History" give 0.35 s and the 5 s minimum applies.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherIntroHistoryExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {

        public TeacherIntroHistoryExecutable()
        {
            Duration = 20f;
            Action = new TeacherIntroHistory
            {
                Text = "History",
                Name = "Give History",
            };
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_INTRO_TO_SUBJECT);
        }
    }
}
