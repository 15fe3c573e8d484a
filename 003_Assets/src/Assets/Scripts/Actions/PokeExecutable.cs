
/*
 * Student poke action lasting 15 aimed at the nearest student; if none is found the base start
 * never runs, otherwise the actor pokes and the target's animation is reset to None.
 */
namespace Assets.Scripts.Actions
{
    public class PokeExecutable : StudentExecutableAction
    {
        public PokeExecutable()
        {
            Duration = 15;
            Icon = PrefabType.PokeBillboardIcon;
        }

        public override void Starting()
        {
            var target = KarmaManagers.AiManager.GetNearestStudent(Actor);
            Target = target;

            if (target != null)
            {
                base.Starting();
                Actor.AnimController.SetStudentAnimation(StudentAnim.Poke);
                Target.AnimController.SetStudentAnimation(StudentAnim.None);
            }
        }
    }
}
