
/*
 * Student note-passing action lasting 15 that reuses the draw-on-book icon and the write
 * animation, applied after the base start has run.
 */
namespace Assets.Scripts.Actions
{
    public class PassNotesExecutable : StudentExecutableAction
    {
        public PassNotesExecutable()
        {
            Duration = 15;
            Icon = PrefabType.DrawOnBookBillboardIcon;
        }

        public override string ToString()
        {
            return "PassNotesExecutable";
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
        }
    }
}
