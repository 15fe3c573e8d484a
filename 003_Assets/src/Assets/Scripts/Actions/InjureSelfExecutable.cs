
/*
 * Self-injury action lasting 15, built on the plain ExecutableAction, that plays the hurt
 * animation once the base start has run.
 */
namespace Assets.Scripts.Actions
{
    public class InjureSelfExecutable : ExecutableAction
    {
        public InjureSelfExecutable()
        {
            Duration = 15;
        }

        public override string ToString()
        {
            return "InjureSelfExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Hurt);
        }
    }
}
