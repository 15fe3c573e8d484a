/*
 * Displays a localized verb. On completion, it runs the base completion first and then ends the
 * walk highlight on Target, which it casts to StudentAvatar.
 */
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherWalkToStudentExecutable : TeacherExecutableAction
    {
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACHER_WALK_TO_STUDENT_VERB);
        }

        public override void Completing()
        {
            base.Completing();
            (Target as StudentAvatar).WalkHighlightEnd();
        }
    }
}
