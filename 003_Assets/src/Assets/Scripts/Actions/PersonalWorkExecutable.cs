
/*
 * Student personal-work action lasting 20, shown with the draw-on-book icon and played with the
 * reading animation after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class PersonalWorkExecutable : StudentExecutableAction
    {
        public PersonalWorkExecutable()
        {
            Duration = 20;
            Icon = PrefabType.DrawOnBookBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Reading);
        }
    }
}
