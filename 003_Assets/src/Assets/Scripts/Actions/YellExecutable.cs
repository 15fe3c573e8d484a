
/*
 * Student yelling action lasting 15 with the yell icon and the yell animation, played after the
 * base start.
 */
namespace Assets.Scripts.Actions
{
    public class YellExecutable : StudentExecutableAction
    {
        public YellExecutable()
        {
            Duration = 15;
            Icon = PrefabType.YellBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Yell);
        }
    }
}
