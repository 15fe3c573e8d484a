/*
 * Looks at a student. Starting sets a zero duration and shows the student tooltip without calling
 * base.Starting, so no speech bubble opens. A non-student target makes the cast throw. Completing
 * runs the shared completion, then turns the student's gaze to the teacher.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherLookAtStudentExecutable : TeacherExecutableAction
    {
     
        public TeacherLookAtStudentExecutable()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LOOK_AT_STUDENT);
        }

        public override void Starting()
        {
            Duration = 0;
            KarmaManagers.InterfaceManager.ShowStudentTooltip(true, (StudentAvatar)Target);

        }


        public override void Completing()
        {
            base.Completing();
            Target.GetComponent<GazeBehaviour>().ForceChangeGazeTarget(TeacherGazeInteractions.teacherGazeTarget);

        }
    }
}
