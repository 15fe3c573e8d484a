
/*
 * Student move-in-seat action lasting 20 with the play-with-tools icon and no animation change of
 * its own.
 */
namespace Assets.Scripts.Actions
{
    public class MoveInSeatExecutable : StudentExecutableAction
    {
        public MoveInSeatExecutable()
        {
            Duration = 20;
            Icon = PrefabType.PlayWithToolsBillboardIcon;
        }

        public override string ToString()
        {
            return "MoveInSeatExecutable";
        }
    }
}
