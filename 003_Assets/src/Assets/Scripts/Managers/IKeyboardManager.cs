/*
 * Contract for keyboard input with an Update step and events for axis values, Enter presses and
 * stopping the teacher avatar.
 */
namespace Assets.Scripts.Managers
{
    public delegate void AxisUpdate(float x, float y);

    public delegate void PressEnter();

    public delegate void StopTeacherAvatar();

    public interface IKeyboardManager
    {
        event AxisUpdate OnAxisUpdate;
        event PressEnter OnPressedEnter;

        event StopTeacherAvatar OnStopTeacherAvatar;

        void Update();
    }
}
