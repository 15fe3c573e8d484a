/*
 * An abstract base grouping tutorial actions; it adds nothing to ExecutableAction.
 */
namespace Assets.Scripts.Actions
{
    public abstract class TutorialExecutableAction : ExecutableAction
    {
    }
}
