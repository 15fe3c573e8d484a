/*
 * Contacting the parents. The constructor supplies a TeacherContactWithTheParents action and the
 * label is localized. Speech, gaze, dealing and cooldown come from TeacherExecutableAction.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherContactWithTheParentsExecutable : TeacherExecutableAction
    {

        public TeacherContactWithTheParentsExecutable()
        {
            Action = new TeacherContactWithTheParents();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.CONTACT_WITH_PARENTS);
        }

    }
}
