/*
 * Polls input each frame. It raises OnPressedEnter only on the frame Return goes down, and reads
 * the Horizontal and Vertical axes through CnInputManager. It passes them to OnAxisUpdate
 * subscribers in (horizontal, vertical) order and, when a trackball manager is present, applies
 * the same pair as trackball rotation.
 */
using UnityEngine;
using CnControls;

namespace Assets.Scripts.Managers
{
    public class KeyboardManager : IKeyboardManager
    {
        private readonly ITrackballManager _trackballManager;
        private readonly IInterfaceManager _interfaceManager;
        private TeacherAvatar _teacherAvatar;
        #region IKeyboardManager implementation

        public event AxisUpdate       OnAxisUpdate;
        public event PressEnter       OnPressedEnter;
        public event StopTeacherAvatar OnStopTeacherAvatar;

        public KeyboardManager(TeacherAvatar tAvater)
        {}

        /// <summary>
        /// Must run every frame, because GetKeyDown is true only on the press frame and a missed
        /// call loses the Enter event.
        /// </summary>
        public void Update()
        {
            // Fire event if RETURN/ENTER has just been pressed
            if (Input.GetKeyDown(KeyCode.Return) && OnPressedEnter != null)
                OnPressedEnter();

            float vertical = CnInputManager.GetAxis("Vertical");
            float horizontal = CnInputManager.GetAxis("Horizontal");

            if (OnAxisUpdate != null)
                OnAxisUpdate(horizontal, vertical);

            if (_trackballManager != null)
                _trackballManager.SetTrackBallRotation(new Vector2(horizontal, vertical));
        }

        #endregion
    }
}
