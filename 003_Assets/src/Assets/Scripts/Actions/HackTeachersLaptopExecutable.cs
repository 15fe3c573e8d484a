
/*
 * Executable action with a fixed duration of 25 and no behaviour beyond the base class.
 */
namespace Assets.Scripts.Actions
{
    public class HackTeachersLaptopExecutable : ExecutableAction
    {
        public HackTeachersLaptopExecutable()
        {
            Duration = 25;
        }

        public override string ToString()
        {
            return "HackTeachersLaptopExecutable";
        }
    }
}
