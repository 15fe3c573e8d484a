/*
 * Stands a student up: start clears the animator's sitting flag and lifts the duration to
 * float.MaxValue, and each Execute reports Success when the avatar's state is Standing and Failed
 * otherwise.
 */
namespace Assets.Scripts.Actions
{
    public class StandExecutable : StudentExecutableAction
    {
        public StandExecutable()
        {

        }

        public override void Starting()
        {
            base.Starting();
            Actor.GetComponent<StudentAnimController>().IsSitting = false;
            Duration = float.MaxValue;
        }

        protected override ActionState Execute()
        {
            return (Actor as StudentAvatar).SitStandState == SitStandState.Standing ? ActionState.Success : ActionState.Failed;
        }

        public override void Completing()
        {
            base.Completing();
        }
    }
}
