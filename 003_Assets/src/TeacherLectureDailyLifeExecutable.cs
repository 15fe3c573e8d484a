/*
 * Daily-life lecture step that shares its localized label with TeacherIntroDailyLifeExecutable;
 * all behaviour comes from TeacherLectureExecutable.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherLectureDailyLifeExecutable : TeacherLectureExecutable
    {

        public TeacherLectureDailyLifeExecutable()
        {}

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_DAILY_LIFE);
        }
    }
}
