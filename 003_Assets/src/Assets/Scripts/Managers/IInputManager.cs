/*
 * Contract with a read-write interaction switch and an Update step.
 */
namespace Assets.Scripts.Managers
{
    public interface IInputManager
    {
        bool CanInteract { get; set; }
        void Update();
    }
}
