
/*
 * Student noise-making action with a float.MaxValue duration, so it has no practical time limit;
 * it shows the make-noise icon and animation.
 */
namespace Assets.Scripts.Actions
{
    public class MakeNoiseExecutable : StudentExecutableAction
    {
        public MakeNoiseExecutable()
        {
            Duration = float.MaxValue;
            Icon = PrefabType.MakeNoiseBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.MakeNoise);
        }
    }
}
