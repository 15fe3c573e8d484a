/*
 * Board-opening action with a duration of 1 whose Starting override only forwards to the base
 * class.
 */
namespace Assets.Scripts.Actions
{
    public class OpenBoardExecutable : ExecutableAction
    {
        public OpenBoardExecutable()
        {
            Duration = 1f;
        }

        public override void Starting()
        {
            base.Starting();
        }

        public override string ToString()
        {
            return "OpenBoardExecutable";
        }
    }
}
