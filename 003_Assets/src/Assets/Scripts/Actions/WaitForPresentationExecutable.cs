/*
 * Plain waiting action with a duration of 60 and a fixed name, adding no behaviour.
 */
namespace Assets.Scripts.Actions
{
    public class WaitForPresentationExecutable : ExecutableAction
    {
        public WaitForPresentationExecutable()
        {
            Duration = 60;
        }

        public override string ToString()
        {
            return "WaitForPresentationExecutable";
        }
    }
}
