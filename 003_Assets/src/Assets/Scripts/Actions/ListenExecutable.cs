/*
 * Listen action with a duration of 5 whose ToString returns just Listen.
 */
namespace Assets.Scripts.Actions
{
    public class ListenExecutable : ExecutableAction
    {
        public ListenExecutable()
        {
            Duration = 5;
        }

        public override string ToString()
        {
            return "Listen";
        }
    }
}
