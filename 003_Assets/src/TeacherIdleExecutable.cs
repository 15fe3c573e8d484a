/*
 * Idle action: Starting sets Duration to int.MaxValue so the timer does not end it, and opens no
 * speech bubble.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherIdleExecutable : TeacherExecutableAction
    {
        public TeacherIdleExecutable(
        )
        {
        }

        public override void Starting()
        {
            Duration = int.MaxValue;
        }
    }
}
