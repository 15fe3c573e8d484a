
/*
 * Taunt action lasting 20 on the plain ExecutableAction base that plays the SambaDancing student
 * animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class TauntExecutable : ExecutableAction
    {
        public TauntExecutable()
        {
            Duration = 20;
        }

        public override string ToString()
        {
            return "TauntExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.SambaDancing);
        }
    }
}
