
/*
 * Student sleep action with a float.MaxValue duration, so it has no practical time limit; it shows
 * the sleep icon and animation.
 */
namespace Assets.Scripts.Actions
{
    public class SleepExecutable : StudentExecutableAction
    {
        public SleepExecutable()
        {
            Duration = float.MaxValue;
            Icon = PrefabType.SleepBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Sleep);
        }
    }
}
