
/*
 * Student taping action lasting 30, using the texting icon and the film animation after the base
 * start.
 */
namespace Assets.Scripts.Actions
{
    public class TapeExecutable : StudentExecutableAction
    {
        public TapeExecutable()
        {
            Duration = 30;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Film);
        }
    }
}
