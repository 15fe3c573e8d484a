
/*
 * Student filming action lasting 15 that reuses the texting billboard icon and switches the actor
 * to the film animation once the base start has run.
 */
namespace Assets.Scripts.Actions
{
    public class FilmExecutable : StudentExecutableAction
    {
        public FilmExecutable()
        {
            Duration = 15;
            Icon = PrefabType.TextingBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Film);
        }
    }
}
