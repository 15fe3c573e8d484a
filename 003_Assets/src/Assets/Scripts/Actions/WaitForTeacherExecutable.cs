/*
 * Waiting action lasting 60 that sets the have-question animation on start without calling the
 * base Starting, so the base start logic is skipped.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class WaitForTeacherExecutable : ExecutableAction
    {
        public WaitForTeacherExecutable()
        {
            Duration = 60;
        }

        public override string ToString()
        {
            return "WaitForTeacherExecutable";
        }

        public override void Starting()
        {
            Actor.AnimController.SetStudentAnimation(StudentAnim.HaveQuestion);
        }
    }
}
