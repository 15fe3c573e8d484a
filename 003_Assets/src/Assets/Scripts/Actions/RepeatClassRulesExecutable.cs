
/*
 * Student repeat-class-rules action relying entirely on the student base and its default duration.
 */
namespace Assets.Scripts.Actions
{
    public class RepeatClassRulesExecutable : StudentExecutableAction
    {
        public RepeatClassRulesExecutable()
        {

        }
    }
}
