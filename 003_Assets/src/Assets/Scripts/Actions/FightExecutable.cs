
/*
 * Student fight action lasting 30 with the punch billboard icon and no animation of its own.
 */
namespace Assets.Scripts.Actions
{
    public class FightExecutable : StudentExecutableAction
    {
        public FightExecutable()
        {
            Duration = 30;
            Icon = PrefabType.PunchBillboardIcon;
        }
    }
}
