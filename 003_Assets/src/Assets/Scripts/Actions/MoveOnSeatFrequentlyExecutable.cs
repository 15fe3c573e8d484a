/*
 * Plain action with a duration of 30 and a fixed name, adding no behaviour beyond the base class.
 */
namespace Assets.Scripts.Actions
{
    public class MoveOnSeatFrequentlyExecutable : ExecutableAction
    {
        public MoveOnSeatFrequentlyExecutable()
        {
            Duration = 30;
        }

        public override string ToString()
        {
            return "MoveOnSeatFrequentlyExecutable";
        }
    }
}
