
/*
 * Student play-with-tools action lasting 10, showing the play-with-tools icon and starting the
 * matching animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class PlayWithToolsExecutable : StudentExecutableAction
    {
        public PlayWithToolsExecutable()
        {
            Duration = 10;
            Icon = PrefabType.PlayWithToolsBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.PlayWithTools);
        }
    }
}
