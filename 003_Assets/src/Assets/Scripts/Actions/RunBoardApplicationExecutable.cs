/*
 * Board-application action whose Execute reports success on every call, with empty Starting and
 * Completing that bypass the base class.
 */
namespace Assets.Scripts.Actions
{
    public class RunBoardApplicationExecutable : ExecutableAction
    {
        public RunBoardApplicationExecutable()
        {
            Duration = int.MaxValue;
        }

        string ApplicationName { get; set; }

        public override void Starting()
        {
            
        }

        protected override ActionState Execute()
        {
            return ActionState.Success;
        }

        public override void Completing()
        {

        }
    }
}
