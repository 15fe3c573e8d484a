/*
 * Plain idle action that only sets a duration of 60 and a fixed name.
 */
namespace Assets.Scripts.Actions
{
    public class IdleExecutable : ExecutableAction
    {
        public IdleExecutable()
        {
            Duration = 60;
        }

        public override string ToString()
        {
            return "IdleExecutable";
        }
    }
}
