/*
 * Note-taking action lasting 10 on the plain ExecutableAction base, playing the student write
 * animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class TakeNoteExecutable : ExecutableAction
    {
        public TakeNoteExecutable()
        {
            Duration = 10;
        }

        public override string ToString()
        {
            return "TakeNoteExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
        }
    }
}
