/*
 * Lecture-derived tablet check with a fixed, unlocalized label. Starting runs the full lecture
 * setup, but Execute succeeds at once, which replaces the overtime handling and base.Execute of
 * TeacherLectureExecutable.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{

    public class TeacherCheckStudentTabletsExecutable : TeacherLectureExecutable
    {
        public TeacherCheckStudentTabletsExecutable()
        {
        }

        public override string ToString()
        {
            return "Teacher Check Student Tablets";
        }

        public override void Starting()
        {
            base.Starting();
        }

        protected override ActionState Execute()
        {
            return ActionState.Success;
        }
    }
}
