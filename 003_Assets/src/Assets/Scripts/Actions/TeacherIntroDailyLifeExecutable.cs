/*
 * Lecture step linking the subject to daily life. TeacherLectureExecutable.Starting replaces the
 * 30f set here. Without a positive Action.Duration, the 5-character text "Daily" gives 0.25 s,
 * which is raised to the 5 s minimum.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherIntroDailyLifeExecutable : TeacherLectureExecutable, ILecture
    {

        public TeacherIntroDailyLifeExecutable()
        {
            Duration = 30f;
            Action = new TeacherIntroDailyLife
            {
                Text = "Daily",
                Name = "Connection to Daily Life",
            };
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_DAILY_LIFE);
        }
    }
}
