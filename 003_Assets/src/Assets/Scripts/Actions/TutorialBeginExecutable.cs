/*
 * A tutorial action with no behaviour of its own beyond TutorialExecutableAction.
 */
namespace Assets.Scripts.Actions
{
    public class TutorialBeginExecutable : TutorialExecutableAction
    {
    }
}
