
/*
 * Student talking action with a float.MaxValue duration that pairs the actor with the nearest
 * student from GetNearestAnyStudent; both play the talking animation and are reset to None on
 * completion. Without a partner, Starting skips the base start and the animations.
 */
namespace Assets.Scripts.Actions
{
    public class TalkExecutable : StudentExecutableAction
    {
        public TalkExecutable()
        {
            Duration = float.MaxValue;
            Icon = PrefabType.TalkingBillboardIcon;
        }

        public override void Starting()
        {
            var target = KarmaManagers.AiManager.GetNearestAnyStudent(Actor);
            Target = target;

            if (target != null)
            {
                base.Starting();
                Actor.AnimController.SetStudentAnimation(StudentAnim.Talking);
                Target.AnimController.SetStudentAnimation(StudentAnim.Talking);
            }
        }

        public override void Completing()
        {
            base.Completing();
            Actor.AnimController.SetStudentAnimation(StudentAnim.None);
            // Only a present partner has its animation reset.
            if (Target != null)
                Target.AnimController.SetStudentAnimation(StudentAnim.None);
        }
    }
}
