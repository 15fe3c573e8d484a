/*
 * Plain waiting action with a duration of 200 and a fixed name.
 */
namespace Assets.Scripts.Actions
{
    public class WaitForPaperExecutable : ExecutableAction
    {
        public WaitForPaperExecutable()
        {
            Duration = 200;
        }

        public override string ToString()
        {
            return "WaitForPaperExecutable";
        }
    }
}
