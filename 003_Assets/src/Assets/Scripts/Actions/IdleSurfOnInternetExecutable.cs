
/*
 * Student internet-surfing action lasting 60, shown with the texting billboard icon and played
 * with the texting animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class IdleSurfOnInternetExecutable : StudentExecutableAction
    {
        public IdleSurfOnInternetExecutable()
        {
            Duration = 60;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Texting);
        }
    }
}
