
/*
 * Hurt action lasting 15 that derives from the plain ExecutableAction, not the student base, yet
 * still plays the student hurt animation on start.
 */
namespace Assets.Scripts.Actions
{
    public class HurtExecutable : ExecutableAction
    {
        public HurtExecutable()
        {
            Duration = 15;
        }

        public override string ToString()
        {
            return "HurtExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Hurt);
        }
    }
}
