
/*
 * Student text-message action lasting 20 with the texting icon and the texting animation, set
 * after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class WriteTextMessageExecutable : StudentExecutableAction
    {
        public WriteTextMessageExecutable()
        {
            Duration = 20;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Texting);
        }
    }
}
