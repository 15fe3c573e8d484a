
/*
 * Injure-other action lasting 15, built on the plain ExecutableAction, whose start runs the base
 * logic and then sets the SambaDancing student animation.
 */
namespace Assets.Scripts.Actions
{
    public class InjureOtherPersonExecutable : ExecutableAction
    {
        public InjureOtherPersonExecutable()
        {
            Duration = 15;
        }

        public override string ToString()
        {
            return "InjureOtherPersonExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.SambaDancing);
        }
    }
}
