
/*
 * Student texting action with a float.MaxValue duration, so it has no practical time limit, plus
 * the texting icon and animation.
 */
namespace Assets.Scripts.Actions
{
    public class TextingExecutable : StudentExecutableAction
    {
        public TextingExecutable()
        {
            Duration = float.MaxValue;
            Icon = PrefabType.TextingBillboardIcon;
        }
 
        public override void Starting()
        {
            base.Starting();

            Actor.AnimController.SetStudentAnimation(StudentAnim.Texting);
        }
    }
}
