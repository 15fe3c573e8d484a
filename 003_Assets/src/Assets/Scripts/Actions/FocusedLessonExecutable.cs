/*
 * Generic executable action with a fixed duration of 5 and a fixed ToString name.
 */
namespace Assets.Scripts.Actions
{
    public class FocusedLessonExecutable : ExecutableAction
    {
        public FocusedLessonExecutable()
        {
            Duration = 5;
        }

        public override string ToString()
        {
            return "FocusedLessonExecutable";
        }
    }
}
