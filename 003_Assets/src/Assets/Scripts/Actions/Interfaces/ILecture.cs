/*
 * Contract for anything that can be suspended and later resumed.
 */
namespace Assets.Scripts.Actions.Interfaces
{
    public interface ILecture
    {
        void Suspend();
        void Resume();
    }
}
