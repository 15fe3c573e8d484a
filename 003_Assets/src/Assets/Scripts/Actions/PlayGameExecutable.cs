
/*
 * Student game-playing action lasting 60, using the texting billboard icon and the texting
 * animation once the base start has run.
 */
namespace Assets.Scripts.Actions
{
    public class PlayGameExecutable : StudentExecutableAction
    {
        public PlayGameExecutable()
        {
            Duration = 60;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Texting);
        }
    }
}
