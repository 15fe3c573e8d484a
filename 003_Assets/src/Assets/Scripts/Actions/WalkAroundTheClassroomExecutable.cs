/*
 * Plain action with a duration of 60 and a fixed name, adding no behaviour of its own.
 */
namespace Assets.Scripts.Actions
{
    public class WalkAroundTheClassroomExecutable : ExecutableAction
    {
        public WalkAroundTheClassroomExecutable()
        {
            Duration = 60;
        }

        public override string ToString()
        {
            return "WalkAroundTheClassroomExecutable";
        }
    }
}
