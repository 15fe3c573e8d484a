
/*
 * Student punch action aimed at the nearest student: the actor punches while the target dodges,
 * and both return to no animation on completion. When no target is found, Starting skips the base
 * start and the animations.
 */
namespace Assets.Scripts.Actions
{
    public class PunchExecutable : StudentExecutableAction
    {
        int _repeatCount;

        public PunchExecutable()
        {
            _repeatCount = 3;
            // Three repeats at 4 each give a duration of 12.
            Duration = 4 * _repeatCount;
            Icon = PrefabType.PunchBillboardIcon;
        }
    
        public override void Starting()
        {
            var target = KarmaManagers.AiManager.GetNearestStudent(Actor);
            Target = target;

            if (target != null)
            {
                base.Starting();
                Actor.AnimController.SetStudentAnimation(StudentAnim.Punch);
                Target.AnimController.SetStudentAnimation(StudentAnim.Dodge);
            }
        }

        public override void Completing()
        {
            base.Completing();
            Actor.AnimController.SetStudentAnimation(StudentAnim.None);
            // Target is checked here, since no target may have been found at
            // start.
            if (Target != null)
                Target.AnimController.SetStudentAnimation(StudentAnim.None);
        }
    }
}
