/*
 * Directing a student to the task. The constructor supplies a TeacherDirectStudentToTheTask action
 * and the label is localized. Every other step is inherited from TeacherExecutableAction.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherDirectStudentToTheTaskExecutable : TeacherExecutableAction
    {

        public TeacherDirectStudentToTheTaskExecutable()
        {
            Action = new TeacherDirectStudentToTheTask();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.DIRECT_STUDENT_TO_THE_TASK);
        }

    }
}
