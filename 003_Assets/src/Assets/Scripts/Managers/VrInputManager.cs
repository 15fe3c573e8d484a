namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Input for the VR (Oculus) mode: movement from the axes only, with no mouse manager, as the
    /// lighter InputManager constructor sets up.
    /// </summary>
    public class VrInputManager : InputManager
    {
        public VrInputManager(TeacherAvatar teacherAvatar) : base(teacherAvatar)
        {
        }

        public override void Update()
        {
            KeyboardManager.Update();
        }
    }
}
