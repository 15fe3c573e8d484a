
/*
 * Reading action lasting 60 on the plain ExecutableAction base that plays the student reading
 * animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class ReadExecutable : ExecutableAction
    {
        public ReadExecutable()
        {
            Duration = 60;
        }

        public override string ToString()
        {
            return "ReadExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Reading);
        }
    }
}
