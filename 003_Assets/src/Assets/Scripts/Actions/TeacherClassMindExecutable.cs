/*
 * Localized mind-control teacher action whose Starting and Completing only defer to
 * TeacherExecutableAction. The constructor sets no Action, so one must be assigned before
 * base.Starting reads Action.Text.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherClassMindExecutable : TeacherExecutableAction
    {
        public TeacherClassMindExecutable()
        {

        }

        public override void Starting()
        {
            base.Starting();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.MIND_CONTROL);
        }

        public override void Completing()
        {
            base.Completing();
        }
    }
}
