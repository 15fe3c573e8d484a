/*
 * Plain insult action with a duration of 15 and a fixed name, adding no behaviour.
 */
namespace Assets.Scripts.Actions
{
    public class InsultExecutable : ExecutableAction
    {
        public InsultExecutable()
        {
            Duration = 15;
        }

        public override string ToString()
        {
            return "InsultExecutable";
        }
    }
}
