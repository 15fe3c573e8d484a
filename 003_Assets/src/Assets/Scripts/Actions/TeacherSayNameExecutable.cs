/*
 * Teacher action that calls out a student by name for 5 seconds and temporarily raises that
 * student's gaze attractiveness.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherSayNameExecutable : TeacherExecutableAction
    {
        public TeacherSayNameExecutable() : base()
        {
            this.Duration = 5.0f;
        }
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SAY_STUDENT_NAME);
        }
        public override void Starting()
        {
            // The text is taken from the target GameObject's name and set before base.Starting, so
            // it is already in place when the base start runs.
            Action.Text = Target.name;
            base.Starting();
            GazeManager.IncreaseTargetAttractivenessTemporarily(Target.GetComponent<GazeBehaviour>().attachedGazeTarget, 2, 5);
        }
    }
}
