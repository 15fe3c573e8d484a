/*
 * A student drawing action lasting 40 with its own billboard icon; its precheck refuses unless the
 * student's active object is StudentBook, and on start it plays the write animation after the base
 * start.
 */
namespace Assets.Scripts.Actions
{
    public class DrawOnBookExecutable : StudentExecutableAction
    {
        public DrawOnBookExecutable()
        {
            Duration = 40;
            Icon = PrefabType.DrawOnBookBillboardIcon;
        }

        public override bool Precheck(TeacherAvatar teacher)
        {
            if (((StudentAvatar)Actor).ActiveObject != "StudentBook")
                return false;

            return base.Precheck(teacher);
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
        }
    }
}
