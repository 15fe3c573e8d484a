
/*
 * Student whispering action lasting 20 that shows the whisper icon and plays the whisper animation
 * after the base start.
 */
namespace Assets.Scripts.Actions
{
    public class WhisperExecutable : StudentExecutableAction
    {
        public WhisperExecutable()
        {
            Duration = 20;
            Icon = PrefabType.WhisperBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();   
            Actor.AnimController.SetStudentAnimation(StudentAnim.Whisper);
        }
    }
}
