/*
 * Plain out-of-battery action with a duration of 50 and a fixed name.
 */
namespace Assets.Scripts.Actions
{
    public class OutOfBatteryExecutable : ExecutableAction
    {
        public OutOfBatteryExecutable()
        {
            Duration = 50;
        }

        public override string ToString()
        {
            return "OutOfBatteryExecutable";
        }
    }
}
