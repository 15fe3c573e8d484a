
/*
 * Student photographing action lasting 20 that reuses the texting billboard icon and the film
 * animation, applied once the base start has run.
 */
namespace Assets.Scripts.Actions
{
    public class TakePhotographExecutable : StudentExecutableAction
    {
        public TakePhotographExecutable()
        {
            Duration = 20;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override string ToString()
        {
            return "TakePhotographExecutable";
        }
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Film);
        }
    }
}
