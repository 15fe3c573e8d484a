/*
 * Joke lecture step with a localized label; duration, audio, image missions and completion result
 * all come from TeacherLectureExecutable.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherLectureJokeExecutable : TeacherLectureExecutable
    {
        public TeacherLectureJokeExecutable()
        {
            
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_JOKE);
        }
    }
}
