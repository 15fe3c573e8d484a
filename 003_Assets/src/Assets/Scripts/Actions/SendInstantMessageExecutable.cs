
/*
 * Student instant-messaging action whose effective duration is 30, since the later assignment
 * wins; it uses the texting icon and plays the texting animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class SendInstantMessageExecutable : StudentExecutableAction
    {
        public SendInstantMessageExecutable()
        {
            Duration = int.MaxValue;
            Icon = PrefabType.TextingBillboardIcon;
            Duration = 30;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Texting);
        }
    }
}
