/*
 * Teacher speech action whose duration is derived from the length of its text when it starts.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherSpeakExecutable : TeacherExecutableAction
    {
        public TeacherSpeakExecutable()
        {
            this.Duration = 30.0f;
            Action = new TeacherSpeak();
        }

        public override void Starting()
        {
            base.Starting();
            int numberOfCharacters = Action.Text.Length;
            // The duration allows 50 ms per character, with a minimum of 5 seconds. For example,
            // 60 characters give 3.0 seconds, which is raised to 5, and 200 characters give 10
            // seconds.
            Duration = numberOfCharacters * 50 / 1000.0f;
            Duration = Duration < 5 ? 5 : Duration;
        }
    }
}
