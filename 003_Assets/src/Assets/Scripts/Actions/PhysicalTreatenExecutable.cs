
/*
 * Student physical-threat action lasting 30 that shows the punch icon and plays the
 * physical-threat animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class PhysicalTreatenExecutable : StudentExecutableAction
    {
        public PhysicalTreatenExecutable()
        {
            Duration = 30;
            Icon = PrefabType.PunchBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.PhysicalThreat);
        }
    }
}
