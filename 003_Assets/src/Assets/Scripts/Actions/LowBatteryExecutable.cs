/*
 * Plain low-battery action with a duration of 30 and a fixed name.
 */
namespace Assets.Scripts.Actions
{
    public class LowBatteryExecutable : ExecutableAction
    {
        public LowBatteryExecutable()
        {
            Duration = 30;
        }

        public override string ToString()
        {
            return "LowBatteryExecutable";
        }
    }
}
