/*
 * Teacher action whose only own member is its localized label; speech, gaze, dealing and cooldown
 * come from TeacherExecutableAction.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherMakeTroubleshooterExecutable : TeacherExecutableAction
    {

        public TeacherMakeTroubleshooterExecutable()
        {}

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.MAKE_TROUBLESHOOTER);
        }

    }
}
