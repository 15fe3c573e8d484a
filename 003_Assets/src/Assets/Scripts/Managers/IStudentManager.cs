/*
 * Contract for student handling: opening a student's panels, applying an item to a student avatar,
 * and an Update step.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts.Managers
{
    public interface IStudentManager
    {
        /// <summary>
        /// canInteract is passed with each call rather than stored by this contract.
        /// </summary>
        void ShowStudentControllerWindow(StudentAvatar studentAvatar, bool canInteract);

        /// <summary>
        /// Applies the given item
        /// </summary>
        /// <param name="item">Given item</param>
        void ApplyItem(Item item, StudentAvatar studentAvatar);

        void ShowStudent(StudentAvatar getComponent);

        void Update();
    }
}
